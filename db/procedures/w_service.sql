-- Outgoing-message service: what is waiting to be sent, and finishing an activity once it is sent.
DELIMITER $$
CREATE OR REPLACE PACKAGE w_service AS
  PROCEDURE get_need_send_sms_count(p_Worker_ID IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE get_need_send_email_count(p_Worker_ID IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE finish_activity(p_activity_id IN NUMBER, p_Worker_ID IN NUMBER, p_flag OUT NUMBER);
END;
$$
CREATE OR REPLACE PACKAGE BODY w_service AS
  PROCEDURE get_need_send_sms_count(p_Worker_ID IN NUMBER, p_flag OUT NUMBER) AS
  BEGIN
    SELECT count(*) INTO p_flag FROM wv_need_send_sms WHERE owning_worker_id = p_Worker_ID;
  END;
  PROCEDURE get_need_send_email_count(p_Worker_ID IN NUMBER, p_flag OUT NUMBER) AS
  BEGIN
    SELECT count(*) INTO p_flag FROM wv_need_send_email WHERE owning_worker_id = p_Worker_ID;
  END;
  PROCEDURE finish_activity(p_activity_id IN NUMBER, p_Worker_ID IN NUMBER, p_flag OUT NUMBER) AS
  BEGIN
    UPDATE w_activity_pointer_lst SET state_code = 1, actual_end = sysdate, modified_by = p_Worker_ID, modified_on = sysdate
     WHERE activity_id = p_activity_id AND state_code = 0;
    IF SQL%ROWCOUNT = 0 THEN
      p_flag := 1;
    ELSE
      p_flag := 0;
    END IF;
  END;
END;
$$
DELIMITER ;
