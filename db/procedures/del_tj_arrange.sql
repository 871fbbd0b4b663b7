-- Deletes an arrangement; E0003 while registrations are on it, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tj_arrange(
  p_arrange_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE arrange_id = p_arrange_id;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM tj_arrange WHERE arrange_id = p_arrange_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
