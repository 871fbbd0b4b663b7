-- Adds a hazard-factor type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_zyb_whystype(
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
  SELECT count(*) INTO n FROM tj_zyb_whystype WHERE whystype_name = p_whystype_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tj_zyb_whystype(tj_zyb_whystype_id, whystype_name, pym, "key", place, memo, is_show, father)
  VALUES (seq_tj_zyb_whystype.nextval, p_whystype_name, nvl(p_pym, f_pym(p_whystype_name)), p_key, p_place, p_memo, p_is_show, p_father);
  p_flag := '0';
END;
$$
DELIMITER ;
