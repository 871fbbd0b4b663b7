-- Changes a hazard-factor type; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_zyb_whystype(
  p_tj_zyb_whystype_id IN NUMBER,
  p_whystype_name IN VARCHAR2,
  p_pym IN VARCHAR2,
  p_key IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_is_show IN NUMBER,
  p_father IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_zyb_whystype WHERE whystype_name = p_whystype_name AND tj_zyb_whystype_id <> p_tj_zyb_whystype_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tj_zyb_whystype SET whystype_name = p_whystype_name, pym = nvl(p_pym, f_pym(p_whystype_name)), "key" = p_key, place = p_place, memo = p_memo,
         is_show = p_is_show, father = p_father
   WHERE tj_zyb_whystype_id = p_tj_zyb_whystype_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
