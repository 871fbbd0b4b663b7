-- Adds a row to fw_customillsforie.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_customillsforie(
  p_customillname IN VARCHAR2,
  p_customillms IN VARCHAR2,
  p_createstarttime IN VARCHAR2,
  p_createendtime IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_customillsforie(autoid, customillname, customillms, createstarttime, createendtime)
  VALUES (seq_fw_customillsforie.nextval, p_customillname, p_customillms, p_createstarttime, p_createendtime);
  p_flag := '0';
END;
$$
DELIMITER ;
