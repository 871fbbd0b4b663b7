-- Deletes a stock-in slip; E0003 while it has lines, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_g_rk(
  p_g_rk_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_rkmx WHERE g_rk_id = p_g_rk_id;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM g_rk WHERE g_rk_id = p_g_rk_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
