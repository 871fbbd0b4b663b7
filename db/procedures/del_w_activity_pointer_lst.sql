-- Deletes an activity (e-mail, message, call, letter, fax or task) with its details and queue items; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_w_activity_pointer_lst(
  p_activity_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM w_email_lst WHERE activity_id = p_activity_id;
  DELETE FROM w_short_message_lst WHERE activity_id = p_activity_id;
  DELETE FROM w_phone_call_lst WHERE activity_id = p_activity_id;
  DELETE FROM w_letter_lst WHERE activity_id = p_activity_id;
  DELETE FROM w_fax_lst WHERE activity_id = p_activity_id;
  DELETE FROM w_task_lst WHERE activity_id = p_activity_id;
  DELETE FROM w_queue_item_lst WHERE object_id = p_activity_id;
  DELETE FROM w_activity_pointer_lst WHERE activity_id = p_activity_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
