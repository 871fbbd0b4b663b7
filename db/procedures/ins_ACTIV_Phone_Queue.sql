-- Adds an activity with its phone call details and puts it in a work queue; p_newactive_id is the new activity.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_ACTIV_Phone_Queue(
  p_activity_type_code1 IN NUMBER,
  p_is_billed1 IN NUMBER,
  p_subject1 IN VARCHAR2,
  p_description1 IN VARCHAR2,
  p_service_id1 IN NUMBER,
  p_scheduled_start1 IN DATE,
  p_scheduled_end1 IN DATE,
  p_actual_duration_minutes1 IN NUMBER,
  p_priority_code1 IN NUMBER,
  p_owning_worker_id1 IN NUMBER,
  p_regarding_objectid1 IN NUMBER,
  p_regarding_object_type_code1 IN NUMBER,
  p_regarding_object_id_name1 IN VARCHAR2,
  p_created_on1 IN DATE,
  p_created_by1 IN NUMBER,
  p_modified_on1 IN DATE,
  p_modified_by1 IN NUMBER,
  p_state_code1 IN NUMBER,
  p_status_code1 IN NUMBER,
  p_deletion_state_code1 IN NUMBER,
  p_phone_number2 IN VARCHAR2,
  p_direction_code2 IN NUMBER,
  p_category2 IN VARCHAR2,
  p_subcategory2 IN VARCHAR2,
  p_subscription2 IN VARCHAR2,
  p_queue_id IN NUMBER,
  p_object_type_code3 IN NUMBER,
  p_title3 IN VARCHAR2,
  p_entered_on3 IN DATE,
  p_priority_code3 IN NUMBER,
  p_to_recipients3 IN VARCHAR2,
  p_sender3 IN VARCHAR2,
  p_created_on3 IN DATE,
  p_created_by3 IN NUMBER,
  p_modified_on3 IN DATE,
  p_modified_by3 IN NUMBER,
  p_state_code3 IN NUMBER,
  p_status_code3 IN NUMBER,
  p_deletion_state_code3 IN NUMBER,
  p_flag OUT VARCHAR2,
  p_newactive_id OUT NUMBER)
AS
BEGIN
  p_newactive_id := seq_w_activity_pointer_lst.nextval;
  INSERT INTO w_activity_pointer_lst(activity_id, activity_type_code, is_billed, subject, description, service_id, scheduled_start, scheduled_end, actual_duration_minutes, priority_code, owning_worker_id, regarding_objectid, regarding_object_type_code, regarding_object_id_name, created_on, created_by, modified_on, modified_by, state_code, status_code, deletion_state_code)
  VALUES (p_newactive_id, p_activity_type_code1, p_is_billed1, p_subject1, p_description1, p_service_id1, p_scheduled_start1, p_scheduled_end1, p_actual_duration_minutes1, p_priority_code1, p_owning_worker_id1, p_regarding_objectid1, p_regarding_object_type_code1, p_regarding_object_id_name1, p_created_on1, p_created_by1, p_modified_on1, p_modified_by1, p_state_code1, p_status_code1, p_deletion_state_code1);
  INSERT INTO w_phone_call_lst(activity_id, phone_number, direction_code, category, subcategory, subscription)
  VALUES (p_newactive_id, p_phone_number2, p_direction_code2, p_category2, p_subcategory2, p_subscription2);
  INSERT INTO w_queue_item_lst(queue_item_id, queue_id, object_id, object_type_code, title, entered_on, priority_code, to_recipients, sender, created_on, created_by, modified_on, modified_by, state_code, status_code, deletion_state_code)
  VALUES (seq_w_queue_item_lst.nextval, p_queue_id, p_newactive_id, p_object_type_code3, p_title3, p_entered_on3, p_priority_code3, p_to_recipients3, p_sender3, p_created_on3, p_created_by3, p_modified_on3, p_modified_by3, p_state_code3, p_status_code3, p_deletion_state_code3);
  p_flag := '0';
END;
$$
DELIMITER ;
