-- Adds a row to fw_bodycreaterule.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_bodycreaterule(
  p_tnameorvname IN VARCHAR2,
  p_rulename IN VARCHAR2,
  p_rulecode IN VARCHAR2,
  p_condfieldname IN VARCHAR2,
  p_condtion IN VARCHAR2,
  p_condresult IN VARCHAR2,
  p_rstfieldname IN VARCHAR2,
  p_rstfieldfunction IN VARCHAR2,
  p_ismodifydel IN NUMBER,
  p_isuse IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_bodycreaterule(srvboy_crerule_id, tnameorvname, rulename, rulecode, condfieldname, condtion, condresult, rstfieldname, rstfieldfunction, ismodifydel, isuse)
  VALUES (seq_fw_bodycreaterule.nextval, p_tnameorvname, p_rulename, p_rulecode, p_condfieldname, p_condtion, p_condresult, p_rstfieldname, p_rstfieldfunction, p_ismodifydel, p_isuse);
  p_flag := '0';
END;
$$
DELIMITER ;
