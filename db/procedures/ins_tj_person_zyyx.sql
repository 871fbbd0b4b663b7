-- Keeps an important positive result (重要阳性结果) of a registration's item, with its department and type.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_person_zyyx(
  p_reg_id IN NUMBER,
  p_item_id IN NUMBER,
  p_ks_id IN NUMBER,
  p_check_result IN VARCHAR2,
  p_error_result IN VARCHAR2,
  p_jb_zyyxzb_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_ks_name IN VARCHAR2,
  p_item_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO tj_person_zyyx(person_zyyx_id, reg_id, item_id, ks_id, ks_name, item_name, check_result, error_result, jb_zyyxzb_type_id, modify_by, modify_time)
  VALUES (seq_tj_person_zyyx.nextval, p_reg_id, p_item_id, p_ks_id, p_ks_name, p_item_name, p_check_result, p_error_result, p_jb_zyyxzb_type_id, p_modify_by, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
