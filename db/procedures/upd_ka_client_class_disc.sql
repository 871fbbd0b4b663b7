-- Changes a row of ka_client_class_disc, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ka_client_class_disc(
  p_client_class_disc_id IN NUMBER,
  p_client_discount_type_id IN NUMBER,
  p_client_class_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_is_has_time IN NUMBER,
  p_is_has_year IN NUMBER,
  p_start_time IN VARCHAR2,
  p_end_time IN VARCHAR2,
  p_score_coefficient IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE ka_client_class_disc SET client_discount_type_id = p_client_discount_type_id, client_class_id = p_client_class_id, modify_by = p_modify_by, use_state_id = p_use_state_id, place = p_place, memo = p_memo, is_has_time = p_is_has_time, is_has_year = p_is_has_year, start_time = p_start_time, end_time = p_end_time, score_coefficient = p_score_coefficient, modify_time = sysdate
   WHERE client_class_disc_id = p_client_class_disc_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
