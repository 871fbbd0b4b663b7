-- Checks a worker for an export: the login checks of check_login_manager, then the worker must
-- hold the control p_names through its roles. p_error is empty on success.
DELIMITER $$
CREATE OR REPLACE PROCEDURE check_export_manager(
  p_worker_name IN VARCHAR2, p_pwd IN VARCHAR2, p_wks_id IN NUMBER, p_work_ip IN VARCHAR2, p_names IN VARCHAR2,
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
  SELECT count(*) INTO n FROM v_worker_fun_group__role WHERE worker_id = w AND ctrl_name = p_names;
  IF n = 0 THEN
    p_error := '没有该操作权限';
    RETURN;
  END IF;
  p_worker_id := w;
  p_error := '';
END;
$$
DELIMITER ;
