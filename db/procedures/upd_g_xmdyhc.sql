-- Changes a row of g_xmdyhc (its instrument yq again from the consumable's g_wp.syyq), E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_g_xmdyhc(
  p_g_xmdyhc_id IN NUMBER,
  p_sygzlx IN NUMBER,
  p_xmbh IN NUMBER,
  p_syjl IN NUMBER,
  p_jldw IN NUMBER,
  p_ksl IN NUMBER,
  p_bz IN VARCHAR2,
  p_modify_id IN NUMBER,
  p_modify_time IN DATE,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_default_show IN NUMBER,
  p_ycwpbh IN VARCHAR2,
  p_ycsyjl IN NUMBER,
  p_ycjldw IN NUMBER,
  p_wpbh IN VARCHAR2,
  p_rc IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE g_xmdyhc SET sygzlx = p_sygzlx,
         xmbh = p_xmbh,
         syjl = p_syjl,
         jldw = p_jldw,
         ksl = p_ksl,
         bz = p_bz,
         modify_id = p_modify_id,
         modify_time = p_modify_time,
         place = p_place,
         "key" = p_key,
         is_show = p_is_show,
         is_default_show = p_is_default_show,
         ycwpbh = p_ycwpbh,
         ycsyjl = p_ycsyjl,
         ycjldw = p_ycjldw,
         wpbh = p_wpbh,
         rc = p_rc,
         yq = (SELECT max(syyq) FROM g_wp WHERE wpbh = p_wpbh)
   WHERE g_xmdyhc_id = p_g_xmdyhc_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
