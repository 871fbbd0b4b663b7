-- Adds a row to ka_client_class_disc.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_ka_client_class_disc(
  p_client_discount_type_id IN NUMBER,
  p_client_class_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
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
  INSERT INTO ka_client_class_disc(client_class_disc_id, client_discount_type_id, client_class_id, create_by, use_state_id, memo, is_has_time, is_has_year, start_time, end_time, score_coefficient, create_time, place)
  VALUES (seq_ka_client_class_disc.nextval, p_client_discount_type_id, p_client_class_id, p_create_by, p_use_state_id, p_memo, p_is_has_time, p_is_has_year, p_start_time, p_end_time, p_score_coefficient, sysdate, seq_ka_client_class_disc.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
