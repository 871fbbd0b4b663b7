-- Deletes a pay mode; E0003 when it may not be deleted, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_sf_pay_mode(
  p_pay_mode_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM sf_pay_mode WHERE pay_mode_id = p_pay_mode_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM sf_pay_mode WHERE pay_mode_id = p_pay_mode_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
