-- Adds a parameter type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_para_type(
  p_create_by IN NUMBER,
  p_parameter_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_father IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_para_type WHERE parameter_type_name = p_parameter_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_para_type(parameter_type_id, create_by, parameter_type_name, memo, "key", father, place, create_time, pym)
  VALUES (seq_jb_para_type.nextval, p_create_by, p_parameter_type_name, p_memo, p_key, p_father, seq_jb_para_type.currval, sysdate, f_pym(p_parameter_type_name));
  p_flag := '0';
END;
$$
DELIMITER ;
