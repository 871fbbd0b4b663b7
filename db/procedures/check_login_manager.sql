-- Checks a login: the worker must be in use, the password must match and the workers in use may
-- not outnumber the licensed number p_wks_id (workNum of DbConfig.xml). On success p_worker_id is
-- set, p_error is empty and the login is logged (log type 11); otherwise p_error tells why.
DELIMITER $$
CREATE OR REPLACE PROCEDURE check_login_manager(
  p_worker_name IN VARCHAR2, p_pwd IN VARCHAR2, p_wks_id IN NUMBER, p_work_ip IN VARCHAR2,
  p_worker_id OUT NUMBER, p_error OUT VARCHAR2)
AS
  n NUMBER(10);
  w NUMBER(10);
  pw VARCHAR2(100);
BEGIN
  p_worker_id := -1;
  SELECT count(*) INTO n FROM jb_worker_lst WHERE upper(worker_name) = upper(p_worker_name) AND use_flag = 1;
  IF n = 0 THEN
    p_error := '用户不存在或已停用';
    RETURN;
  END IF;
  SELECT worker_id, nvl(password, ' ') INTO w, pw FROM jb_worker_lst WHERE upper(worker_name) = upper(p_worker_name) AND use_flag = 1 AND rownum = 1;
  IF pw <> nvl(p_pwd, ' ') THEN
    p_error := '密码错误';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM jb_worker_lst WHERE use_flag = 1;
  IF n > p_wks_id THEN
    p_error := '在用操作员数超过许可数量';
    RETURN;
  END IF;
  INSERT INTO jb_log(log_id, operate_type_id, log_type_id, worker_id, wks_id, worker_name, worker_ip, content_before_operate, content_after_operate, create_time)
  VALUES (seq_jb_log.nextval, 1, 11, w, p_wks_id, p_worker_name, p_work_ip, '登录系统', '', sysdate);
  p_worker_id := w;
  p_error := '';
END;
$$
DELIMITER ;
