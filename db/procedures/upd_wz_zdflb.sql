-- Changes a row of wz_zdflb; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_wz_zdflb(
  p_wz_zdflb_id IN NUMBER,
  p_bs IN VARCHAR2,
  p_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_sjbh IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM wz_zdflb WHERE name = p_name AND wz_zdflb_id <> p_wz_zdflb_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE wz_zdflb SET bs = p_bs, name = p_name, memo = p_memo, place = p_place, sjbh = p_sjbh
   WHERE wz_zdflb_id = p_wz_zdflb_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
