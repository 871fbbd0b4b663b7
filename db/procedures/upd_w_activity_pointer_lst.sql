-- Changes an activity (e-mail, message, call, letter, fax or task); E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_w_activity_pointer_lst(
  p_activity_id IN NUMBER,
  p_activity_type_code IN NUMBER,
  p_is_billed IN NUMBER,
  p_subject IN VARCHAR2,
  p_description IN VARCHAR2,
  p_service_id IN NUMBER,
  p_scheduled_start IN DATE,
  p_scheduled_end IN DATE,
  p_actual_start IN DATE,
  p_actual_end IN DATE,
  p_actual_duration_minutes IN NUMBER,
  p_priority_code IN NUMBER,
  p_owning_worker_id IN NUMBER,
  p_regarding_objectid IN NUMBER,
  p_regarding_object_type_code IN NUMBER,
  p_regarding_object_id_name IN VARCHAR2,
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
  UPDATE w_activity_pointer_lst SET activity_type_code = p_activity_type_code, is_billed = p_is_billed, subject = p_subject, description = p_description, service_id = p_service_id, scheduled_start = p_scheduled_start, scheduled_end = p_scheduled_end, actual_start = p_actual_start, actual_end = p_actual_end, actual_duration_minutes = p_actual_duration_minutes, priority_code = p_priority_code, owning_worker_id = p_owning_worker_id, regarding_objectid = p_regarding_objectid, regarding_object_type_code = p_regarding_object_type_code, regarding_object_id_name = p_regarding_object_id_name, created_on = p_created_on, created_by = p_created_by, modified_on = p_modified_on, modified_by = p_modified_by, state_code = p_state_code, status_code = p_status_code, deletion_state_code = p_deletion_state_code
   WHERE activity_id = p_activity_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
