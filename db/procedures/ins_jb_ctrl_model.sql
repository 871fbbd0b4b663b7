-- Adds a control template; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_ctrl_model(
  p_create_by IN NUMBER,
  p_name_on_ctrl IN VARCHAR2,
  p_ctrl_name IN VARCHAR2,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_ctrl_model WHERE name_on_ctrl = p_name_on_ctrl AND father = p_father;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_ctrl_model(ctrl_mdl_id, create_by, name_on_ctrl, ctrl_name, father, memo, place, create_time)
  VALUES (seq_jb_ctrl_model.nextval, p_create_by, p_name_on_ctrl, p_ctrl_name, p_father, p_memo, seq_jb_ctrl_model.currval, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
