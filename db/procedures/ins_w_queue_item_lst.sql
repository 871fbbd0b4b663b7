-- Adds an item of a work queue.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_queue_item_lst(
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
  INSERT INTO w_queue_item_lst(queue_item_id, queue_id, object_id, object_type_code, title, entered_on, priority_code, to_recipients, sender, created_on, created_by, modified_on, modified_by, state_code, status_code, deletion_state_code)
  VALUES (seq_w_queue_item_lst.nextval, p_queue_id, p_object_id, p_object_type_code, p_title, p_entered_on, p_priority_code, p_to_recipients, p_sender, p_created_on, p_created_by, p_modified_on, p_modified_by, p_state_code, p_status_code, p_deletion_state_code);
  p_flag := '0';
END;
$$
DELIMITER ;
