-- Deletes a consumable-department link; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_g_wpksgx(
  p_g_wpksgx_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM g_wpksgx WHERE g_wpksgx_id = p_g_wpksgx_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
