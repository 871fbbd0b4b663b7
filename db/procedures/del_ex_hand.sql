-- Deletes a hand-over and logs what it was against the worker; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_ex_hand(
  p_hand_id IN NUMBER,
  p_work_id IN NUMBER,
  p_content_before_operate IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM ex_hand WHERE hand_id = p_hand_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO jb_log(log_id, worker_id, content_before_operate, create_time)
  VALUES (seq_jb_log.nextval, p_work_id, p_content_before_operate, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
