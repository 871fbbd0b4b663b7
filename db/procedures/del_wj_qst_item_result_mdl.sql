-- Deletes a row of wj_qst_item_result_mdl; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_wj_qst_item_result_mdl(
  p_qst_item_result_mdl_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM wj_qst_item_result_mdl WHERE qst_item_result_mdl_id = p_qst_item_result_mdl_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
