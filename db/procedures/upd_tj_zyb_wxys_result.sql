-- Changes a recorded hazard factor; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_zyb_wxys_result(
  p_zyb_wxyy_result_id IN NUMBER,
  p_reg_id IN NUMBER,
  p_check_date IN DATE,
  p_whys_id IN NUMBER,
  p_whys_name IN VARCHAR2,
  p_whystype_name IN VARCHAR2,
  p_group_id IN NUMBER,
  p_creat_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE tj_zyb_wxys_result SET reg_id = p_reg_id, check_date = p_check_date, whys_id = p_whys_id, whys_name = p_whys_name, whystype_name = p_whystype_name,
         group_id = p_group_id, creat_by = p_creat_by
   WHERE zyb_wxyy_result_id = p_zyb_wxyy_result_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
