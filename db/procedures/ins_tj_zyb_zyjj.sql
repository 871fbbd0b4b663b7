-- Adds a contraindication of a hazard factor; E0001 when the factor has one of that name.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_zyb_zyjj(
  p_tj_zyb_whys_id IN NUMBER,
  p_zyjj_name IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_is_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_zyb_zyjj WHERE tj_zyb_whys_id = p_tj_zyb_whys_id AND zyjj_name = p_zyjj_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tj_zyb_zyjj(tj_zyb_zyjj_id, tj_zyb_whys_id, zyjj_name, place, memo, is_show)
  VALUES (seq_tj_zyb_zyjj.nextval, p_tj_zyb_whys_id, p_zyjj_name, p_place, p_memo, p_is_show);
  p_flag := '0';
END;
$$
DELIMITER ;
