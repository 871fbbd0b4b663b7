-- Deletes a hazard-factor type; E0003 while hazard factors are of the type, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tj_zyb_whystype(
  p_tj_zyb_whystype_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_zyb_whys WHERE whys_type_id = p_tj_zyb_whystype_id;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM tj_zyb_whystype WHERE tj_zyb_whystype_id = p_tj_zyb_whystype_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
