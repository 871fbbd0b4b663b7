-- Changes a row of fw_customillsforie; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_customillsforie(
  p_autoid IN NUMBER,
  p_customillname IN VARCHAR2,
  p_customillms IN VARCHAR2,
  p_createstarttime IN VARCHAR2,
  p_createendtime IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_customillsforie SET customillname = p_customillname, customillms = p_customillms, createstarttime = p_createstarttime, createendtime = p_createendtime
   WHERE autoid = p_autoid;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
