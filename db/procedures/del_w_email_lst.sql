-- Deletes the e-mail details of an activity; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_w_email_lst(
  p_activity_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM w_email_lst WHERE activity_id = p_activity_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
