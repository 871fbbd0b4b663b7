-- Deletes a drawing record; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_cx_blood_record(
  p_blood_rec_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM cx_blood_record WHERE blood_rec_id = p_blood_rec_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
