-- Changes an activity with its e-mail details and its queue item; E0002 when the activity is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ACTIV_EMAIL_Queue(
  p_activity_id IN NUMBER,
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
  p_modified_on1 IN DATE,
  p_modified_by1 IN NUMBER,
  p_state_code1 IN NUMBER,
  p_status_code1 IN NUMBER,
  p_deletion_state_code1 IN NUMBER,
  p_submitted_by2 IN VARCHAR2,
  p_direction_code2 IN NUMBER,
  p_category2 IN VARCHAR2,
  p_subcategory2 IN VARCHAR2,
  p_sender2 IN VARCHAR2,
  p_to_recipients2 IN VARCHAR2,
  p_delivery_receipt_requested2 IN NUMBER,
  p_read_receipt_requested2 IN NUMBER,
  p_delivery_attempts2 IN NUMBER,
  p_mime_type2 IN VARCHAR2,
  p_compressed2 IN NUMBER,
  p_tracking_token2 IN NUMBER,
  p_notifications2 IN VARCHAR2,
  p_object_type_code3 IN NUMBER,
  p_title3 IN VARCHAR2,
  p_entered_on3 IN DATE,
  p_priority_code3 IN NUMBER,
  p_to_recipients3 IN VARCHAR2,
  p_sender3 IN VARCHAR2,
  p_modified_on3 IN DATE,
  p_modified_by3 IN NUMBER,
  p_state_code3 IN NUMBER,
  p_status_code3 IN NUMBER,
  p_deletion_state_code3 IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE w_activity_pointer_lst SET activity_type_code = p_activity_type_code1, is_billed = p_is_billed1, subject = p_subject1, description = p_description1, service_id = p_service_id1, scheduled_start = p_scheduled_start1, scheduled_end = p_scheduled_end1, actual_duration_minutes = p_actual_duration_minutes1, priority_code = p_priority_code1, owning_worker_id = p_owning_worker_id1, regarding_objectid = p_regarding_objectid1, regarding_object_type_code = p_regarding_object_type_code1, regarding_object_id_name = p_regarding_object_id_name1, modified_on = p_modified_on1, modified_by = p_modified_by1, state_code = p_state_code1, status_code = p_status_code1, deletion_state_code = p_deletion_state_code1
   WHERE activity_id = p_activity_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  UPDATE w_email_lst SET submitted_by = p_submitted_by2, direction_code = p_direction_code2, category = p_category2, subcategory = p_subcategory2, sender = p_sender2, to_recipients = p_to_recipients2, delivery_receipt_requested = p_delivery_receipt_requested2, read_receipt_requested = p_read_receipt_requested2, delivery_attempts = p_delivery_attempts2, mime_type = p_mime_type2, compressed = p_compressed2, tracking_token = p_tracking_token2, notifications = p_notifications2
   WHERE activity_id = p_activity_id;
  UPDATE w_queue_item_lst SET object_type_code = p_object_type_code3, title = p_title3, entered_on = p_entered_on3, priority_code = p_priority_code3, to_recipients = p_to_recipients3, sender = p_sender3, modified_on = p_modified_on3, modified_by = p_modified_by3, state_code = p_state_code3, status_code = p_status_code3, deletion_state_code = p_deletion_state_code3
   WHERE object_id = p_activity_id;
  p_flag := '0';
END;
$$
DELIMITER ;
