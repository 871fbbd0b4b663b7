-- Records that a registration reached a department node: ends the open record and starts one for the department; E0002 when the registration is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ins_tj_process_record1(
  p_REG_ID IN NUMBER,
  p_create_by IN NUMBER,
  p_modify_by IN NUMBER,
  p_CURR_KSID IN NUMBER,
  p_node_name IN VARCHAR2,
  p_next_node_tip IN VARCHAR2,
  p_realnext_node_id IN NUMBER,
  p_realnext_node_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_REG_ID;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  UPDATE tj_process_record SET endtime = sysdate, modify_by = p_modify_by, realnext_node_id = p_CURR_KSID, realnext_node_name = p_node_name
   WHERE reg_id = p_REG_ID AND endtime IS NULL;
  INSERT INTO tj_process_record(record_id, reg_id, create_by, modify_by, createtime, curr_ksid, node_name, next_node_tip, realnext_node_id, realnext_node_name)
  VALUES (seq_tj_process_record.nextval, p_REG_ID, p_create_by, p_modify_by, sysdate, p_CURR_KSID, p_node_name, p_next_node_tip, p_realnext_node_id, p_realnext_node_name);
  p_flag := '0';
END;
$$
DELIMITER ;
