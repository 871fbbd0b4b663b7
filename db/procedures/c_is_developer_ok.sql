-- p_flag 0 when the developer exists, is in use and the password matches, else 1.
DELIMITER $$
CREATE OR REPLACE PROCEDURE c_is_developer_ok(p_developer_name IN VARCHAR2, p_password IN VARCHAR2, p_flag OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_developer_lst WHERE developer_name = p_developer_name AND password = p_password AND use_flag = 1;
  IF n = 0 THEN
    p_flag := 1;
    RETURN;
  END IF;
  p_flag := 0;
END;
$$
DELIMITER ;
