-- Records a contraindication found at a registration.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_zyb_zyjj_result(
  p_reg_id IN NUMBER,
  p_check_date IN DATE,
  p_zyjj_id IN NUMBER,
  p_zyjj_name IN VARCHAR2,
  p_whys_name IN VARCHAR2,
  p_group_id IN NUMBER,
  p_creat_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO tj_zyb_zyjj_result(ztb_zyjj_result_id, reg_id, check_date, zyjj_id, zyjj_name, whys_name, group_id, creat_by)
  VALUES (seq_tj_zyb_zyjj_result.nextval, p_reg_id, nvl(p_check_date, sysdate), p_zyjj_id, p_zyjj_name, p_whys_name, p_group_id, p_creat_by);
  p_flag := '0';
END;
$$
DELIMITER ;
