-- Deletes a row of fw_grptyp_percrerul; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_fw_grptyp_percrerul(
  p_gtype_pcrule_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM fw_grptyp_percrerul WHERE gtype_pcrule_id = p_gtype_pcrule_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
