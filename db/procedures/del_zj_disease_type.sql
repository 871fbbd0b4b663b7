-- Deletes a row of zj_disease_type; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_zj_disease_type(
  p_disease_type_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM zj_disease_type WHERE disease_type_id = p_disease_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
