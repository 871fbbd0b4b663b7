-- Deletes a row of tj_ks_summary; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tj_ks_summary(
  p_ks_summary_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM tj_ks_summary WHERE ks_summary_id = p_ks_summary_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
