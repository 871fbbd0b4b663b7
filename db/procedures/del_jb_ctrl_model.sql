-- Deletes a control template; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_ctrl_model(
  p_ctrl_mdl_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_ctrl_model WHERE ctrl_mdl_id = p_ctrl_mdl_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
