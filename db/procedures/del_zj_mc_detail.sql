-- Deletes a finding of a main check; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_zj_mc_detail(
  p_mc_detail_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM zj_mc_detail WHERE mc_detail_id = p_mc_detail_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
