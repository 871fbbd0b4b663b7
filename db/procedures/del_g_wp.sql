-- Deletes a consumable; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_g_wp(
  p_g_wp_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM g_wp WHERE g_wp_id = p_g_wp_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
