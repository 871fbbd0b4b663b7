-- Adds a row to wz_zdflb; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wz_zdflb(
  p_bs IN VARCHAR2,
  p_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_sjbh IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM wz_zdflb WHERE name = p_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO wz_zdflb(wz_zdflb_id, bs, name, memo, sjbh, place)
  VALUES (seq_wz_zdflb.nextval, p_bs, p_name, p_memo, p_sjbh, seq_wz_zdflb.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
