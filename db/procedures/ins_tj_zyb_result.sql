-- Records an occupational check conclusion of a registration.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_zyb_result(
  p_reg_id IN NUMBER,
  p_check_date IN DATE,
  p_zyb_result_type IN NUMBER,
  p_zyb_result_name IN VARCHAR2,
  p_zyb_whys_id IN NUMBER,
  p_group_id IN NUMBER,
  p_creat_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO tj_zyb_result(zyb_result_id, reg_id, check_date, zyb_result_type, zyb_result_name, zyb_whys_id, group_id, creat_by)
  VALUES (seq_tj_zyb_result.nextval, p_reg_id, nvl(p_check_date, sysdate), p_zyb_result_type, p_zyb_result_name, p_zyb_whys_id, p_group_id, p_creat_by);
  p_flag := '0';
END;
$$
DELIMITER ;
