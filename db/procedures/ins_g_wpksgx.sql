-- Links a consumable to a department; E0001 when the link exists.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_g_wpksgx(
  p_wpbh IN VARCHAR2,
  p_ksbh IN NUMBER,
  p_xhl IN NUMBER,
  p_ts IN NUMBER,
  p_create_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_wpksgx WHERE wpbh = p_wpbh AND ksbh = p_ksbh;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO g_wpksgx(g_wpksgx_id, wpbh, ksbh, xhl, ts, create_by, create_time, place)
  VALUES (seq_g_wpksgx.nextval, p_wpbh, p_ksbh, p_xhl, p_ts, p_create_by, sysdate, seq_g_wpksgx.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
