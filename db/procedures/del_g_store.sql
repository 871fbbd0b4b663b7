-- Deletes a store; E0003 while stock lines name it, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_g_store(
  p_g_store_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT (SELECT count(*) FROM g_rkmx WHERE ckid = p_g_store_id) + (SELECT count(*) FROM g_ckmx WHERE ckid = p_g_store_id) INTO n FROM dual;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM g_store WHERE g_store_id = p_g_store_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
