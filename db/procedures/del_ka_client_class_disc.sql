-- Deletes a row of ka_client_class_disc, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_ka_client_class_disc(
  p_client_class_disc_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM ka_client_class_disc WHERE client_class_disc_id = p_client_class_disc_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
