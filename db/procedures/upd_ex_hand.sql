-- Changes a hand-over; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ex_hand(
  p_hand_id IN NUMBER,
  p_hand_type_id IN VARCHAR2,
  p_reg_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_hand_state IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE ex_hand SET hand_type_id = p_hand_type_id, reg_id = p_reg_id, modify_by = p_modify_by, hand_state = p_hand_state, memo = p_memo, modify_time = sysdate
   WHERE hand_id = p_hand_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
