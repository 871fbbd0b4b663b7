-- The examinee is being examined (status 4) in the named room; -1 when not queueing there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE UPD_W_Dispose_num_lst_state4(
  p_reg_id IN NUMBER,
  p_depa_id IN NUMBER,
  p_ksname IN VARCHAR2,
  p_flag OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  UPDATE w_dispose_num_lst SET status = 4, ksname = p_ksname WHERE reg_id = p_reg_id AND depa_id = p_depa_id;
  n := SQL%ROWCOUNT;
  UPDATE w_special_dispose_num_lst SET status = 4, ksname = p_ksname WHERE reg_id = p_reg_id AND depa_id = p_depa_id;
  n := n + SQL%ROWCOUNT;
  p_flag := CASE WHEN n > 0 THEN 0 ELSE -1 END;
END;
$$
DELIMITER ;
