-- Calls the examinee into the department (status 3) from the dispatch screen; -1 when not queueing there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE UPD_W_Dispose_num_lst_state3(
  p_reg_id IN NUMBER,
  p_depa_id IN NUMBER,
  p_flag OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  UPDATE w_dispose_num_lst SET status = 3 WHERE reg_id = p_reg_id AND depa_id = p_depa_id;
  n := SQL%ROWCOUNT;
  UPDATE w_special_dispose_num_lst SET status = 3 WHERE reg_id = p_reg_id AND depa_id = p_depa_id;
  n := n + SQL%ROWCOUNT;
  p_flag := CASE WHEN n > 0 THEN 0 ELSE -1 END;
END;
$$
DELIMITER ;
