-- Changes an item of a work queue; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_w_queue_item_lst(
  p_queue_item_id IN NUMBER,
  p_queue_id IN NUMBER,
  p_object_id IN NUMBER,
  p_object_type_code IN NUMBER,
  p_title IN VARCHAR2,
  p_entered_on IN DATE,
  p_priority_code IN NUMBER,
  p_to_recipients IN VARCHAR2,
  p_sender IN VARCHAR2,
  p_created_on IN DATE,
  p_created_by IN NUMBER,
  p_modified_on IN DATE,
  p_modified_by IN NUMBER,
  p_state_code IN NUMBER,
  p_status_code IN NUMBER,
  p_deletion_state_code IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE w_queue_item_lst SET queue_id = p_queue_id, object_id = p_object_id, object_type_code = p_object_type_code, title = p_title, entered_on = p_entered_on, priority_code = p_priority_code, to_recipients = p_to_recipients, sender = p_sender, created_on = p_created_on, created_by = p_created_by, modified_on = p_modified_on, modified_by = p_modified_by, state_code = p_state_code, status_code = p_status_code, deletion_state_code = p_deletion_state_code
   WHERE queue_item_id = p_queue_item_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
