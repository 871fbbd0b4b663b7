-- Changes a conclusion; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_zyb_result(
  p_zyb_result_id IN NUMBER,
  p_reg_id IN NUMBER,
  p_check_date IN DATE,
  p_zyb_result_type IN NUMBER,
  p_zyb_result_name IN VARCHAR2,
  p_group_id IN NUMBER,
  p_creat_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE tj_zyb_result SET reg_id = p_reg_id, check_date = p_check_date, zyb_result_type = p_zyb_result_type, zyb_result_name = p_zyb_result_name,
         group_id = p_group_id, creat_by = p_creat_by
   WHERE zyb_result_id = p_zyb_result_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
