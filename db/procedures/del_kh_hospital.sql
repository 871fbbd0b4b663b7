-- Deletes a hospital; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_kh_hospital(
  p_hospital_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM kh_hospital WHERE hospital_id = p_hospital_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
