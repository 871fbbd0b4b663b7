-- Changes a check-in; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_check_in(
  p_tj_check_in_id IN NUMBER,
  p_reg_id IN NUMBER,
  p_barcode IN VARCHAR2,
  p_check_in_date IN DATE,
  p_check_card IN VARCHAR2,
  p_create_by IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_check_in SET reg_id = p_reg_id, barcode = p_barcode, check_in_date = p_check_in_date, check_card = p_check_card,
         modify_by = p_modify_by, use_state_id = p_use_state_id
   WHERE tj_check_in_id = p_tj_check_in_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
