-- Deletes rows of g_xmdyhc; E0003 when one may not be deleted, E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_g_xmdyhc(
  p_g_xmdyhc_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_xmdyhc WHERE g_xmdyhc_id = p_g_xmdyhc_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM g_xmdyhc WHERE g_xmdyhc_id = p_g_xmdyhc_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
