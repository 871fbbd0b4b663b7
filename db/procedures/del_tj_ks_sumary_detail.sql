-- Deletes a row of tj_ks_sumary_detail; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tj_ks_sumary_detail(
  p_ks_sumary_detail_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM tj_ks_sumary_detail WHERE ks_sumary_detail_id = p_ks_sumary_detail_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
