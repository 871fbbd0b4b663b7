-- Adds a row to xm_range.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_range_type(
  p_person_id IN NUMBER,
  p_item_id IN NUMBER,
  p_create_by IN NUMBER,
  p_ck_up IN NUMBER,
  p_ck_down IN NUMBER,
  p_lj_up IN NUMBER,
  p_lj_down IN NUMBER,
  p_fw_up IN NUMBER,
  p_fw_down IN NUMBER,
  p_memo IN VARCHAR2,
  p_use_state_id IN NUMBER,
  p_type IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_xm_range.nextval;
  INSERT INTO xm_range(range_id, person_id, item_id, create_by, ck_up, ck_down, lj_up, lj_down, fw_up, fw_down, memo, use_state_id, type, place, create_time)
  VALUES (v_id, p_person_id, p_item_id, p_create_by, p_ck_up, p_ck_down, p_lj_up, p_lj_down, p_fw_up, p_fw_down, p_memo, p_use_state_id, p_type, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
