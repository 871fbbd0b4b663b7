-- Changes a contraindication; E0001 when the factor has one of that name, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_zyb_zyjj(
  p_tj_zyb_zyjj_id IN NUMBER,
  p_tj_zyb_whys_id IN NUMBER,
  p_zyjj_name IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_is_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_zyb_zyjj WHERE tj_zyb_whys_id = p_tj_zyb_whys_id AND zyjj_name = p_zyjj_name AND tj_zyb_zyjj_id <> p_tj_zyb_zyjj_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tj_zyb_zyjj SET tj_zyb_whys_id = p_tj_zyb_whys_id, zyjj_name = p_zyjj_name, place = p_place, memo = p_memo, is_show = p_is_show
   WHERE tj_zyb_zyjj_id = p_tj_zyb_zyjj_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
