-- Changes a consumable-department link; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_g_wpksgx(
  p_g_wpksgx_id IN NUMBER,
  p_wpbh IN VARCHAR2,
  p_ksbh IN NUMBER,
  p_xhl IN NUMBER,
  p_ts IN NUMBER,
  p_place IN NUMBER,
  p_modify_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE g_wpksgx SET wpbh = p_wpbh, ksbh = p_ksbh, xhl = p_xhl, ts = p_ts, place = p_place, modify_by = p_modify_by, modify_time = sysdate
   WHERE g_wpksgx_id = p_g_wpksgx_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
