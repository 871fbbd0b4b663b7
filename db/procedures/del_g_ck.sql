-- Deletes a stock-out slip; E0003 while it has lines, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_g_ck(
  p_g_ck_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_ckmx WHERE g_ck_id = p_g_ck_id;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM g_ck WHERE g_ck_id = p_g_ck_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
