-- Starts the process record of a registration at a node; E0002 when the registration is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_process_record(
  p_REG_ID IN NUMBER,
  p_create_by IN NUMBER,
  p_modify_by IN NUMBER,
  p_node_name IN VARCHAR2,
  p_next_node_tip IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_REG_ID;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO tj_process_record(record_id, reg_id, create_by, modify_by, createtime, node_name, next_node_tip)
  VALUES (seq_tj_process_record.nextval, p_REG_ID, p_create_by, p_modify_by, sysdate, p_node_name, p_next_node_tip);
  p_flag := '0';
END;
$$
DELIMITER ;
