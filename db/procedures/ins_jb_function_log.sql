-- Records that a function was used.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_function_log(p_function_id IN NUMBER, p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO jb_function_log(function_id, create_time) VALUES (p_function_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
