-- Deletes a contraindication; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tj_zyb_zyjj(
  p_tj_zyb_zyjj_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM tj_zyb_zyjj WHERE tj_zyb_zyjj_id = p_tj_zyb_zyjj_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
