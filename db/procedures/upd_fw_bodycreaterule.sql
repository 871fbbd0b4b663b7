-- Changes a row of fw_bodycreaterule; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_bodycreaterule(
  p_srvboy_crerule_id IN NUMBER,
  p_tnameorvname IN VARCHAR2,
  p_rulename IN VARCHAR2,
  p_rulecode IN VARCHAR2,
  p_condfieldname IN VARCHAR2,
  p_condtion IN VARCHAR2,
  p_condresult IN VARCHAR2,
  p_rstfieldname IN VARCHAR2,
  p_rstfieldfunction IN VARCHAR2,
  p_ismodifydel IN NUMBER,
  p_place IN NUMBER,
  p_isuse IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_bodycreaterule SET tnameorvname = p_tnameorvname, rulename = p_rulename, rulecode = p_rulecode, condfieldname = p_condfieldname, condtion = p_condtion, condresult = p_condresult, rstfieldname = p_rstfieldname, rstfieldfunction = p_rstfieldfunction, ismodifydel = p_ismodifydel, place = p_place, isuse = p_isuse
   WHERE srvboy_crerule_id = p_srvboy_crerule_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
