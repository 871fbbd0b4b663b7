-- Deletes a stock-in line and takes its amount off the stock; E0003 once some of it has gone out,
-- E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_g_rkmx(
  p_g_rkmx_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  o g_rkmx%ROWTYPE;
BEGIN
  SELECT * INTO o FROM g_rkmx WHERE g_rkmx_id = p_g_rkmx_id;
  IF o.cksyl < o.rksl THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM g_rkmx WHERE g_rkmx_id = p_g_rkmx_id;
  UPDATE g_wp SET dqkc = dqkc - o.rksl WHERE wpbh = o.wpbh;
  p_flag := '0';
EXCEPTION
  WHEN NO_DATA_FOUND THEN
    p_flag := 'E0002';
END;
$$
DELIMITER ;
