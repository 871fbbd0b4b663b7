-- Records a hand-over of a registration; E0001 when it was handed over at that step already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_ex_hand(
  p_hand_type_id IN NUMBER,
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_hand_state IN NUMBER,
  p_is_has_x IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ex_hand WHERE reg_id = p_reg_id AND hand_type_id = p_hand_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO ex_hand(hand_id, hand_type_id, reg_id, create_by, hand_state, is_has_x, create_time, place)
  VALUES (seq_ex_hand.nextval, p_hand_type_id, p_reg_id, p_create_by, p_hand_state, p_is_has_x, sysdate, seq_ex_hand.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
