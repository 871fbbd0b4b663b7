-- Sets the next-node tip of the record of a registration at a department; E0002 when there is none.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_process_record_save(
  p_REG_ID IN NUMBER,
  p_CURR_KSID IN NUMBER,
  p_modify_by IN NUMBER,
  p_NEXT_NODE_TIP IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_process_record SET next_node_tip = p_NEXT_NODE_TIP, modify_by = p_modify_by
   WHERE reg_id = p_REG_ID AND curr_ksid = p_CURR_KSID;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
