-- Changes a control template; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_ctrl_model(
  p_ctrl_mdl_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_name_on_ctrl IN VARCHAR2,
  p_ctrl_name IN VARCHAR2,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_ctrl_model WHERE name_on_ctrl = p_name_on_ctrl AND father = p_father AND ctrl_mdl_id <> p_ctrl_mdl_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_ctrl_model SET modify_by = p_modify_by, name_on_ctrl = p_name_on_ctrl, ctrl_name = p_ctrl_name, father = p_father, memo = p_memo, place = p_place, modify_time = sysdate
   WHERE ctrl_mdl_id = p_ctrl_mdl_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
