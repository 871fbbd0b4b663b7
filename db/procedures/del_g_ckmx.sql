-- Deletes a stock-out line and puts its amount back into the store; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_g_ckmx(
  p_g_ckmx_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  o g_ckmx%ROWTYPE;
BEGIN
  SELECT * INTO o FROM g_ckmx WHERE g_ckmx_id = p_g_ckmx_id;
  g_stock_take(o.wpbh, o.ckid, o.scph, -o.cksl, p_flag);
  DELETE FROM g_ckmx WHERE g_ckmx_id = p_g_ckmx_id;
  p_flag := '0';
EXCEPTION
  WHEN NO_DATA_FOUND THEN
    p_flag := 'E0002';
END;
$$
DELIMITER ;
