-- Adds an activity (e-mail, message, call, letter, fax or task).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_activity_pointer_lst(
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
  INSERT INTO w_activity_pointer_lst(activity_id, activity_type_code, is_billed, subject, description, service_id, scheduled_start, scheduled_end, actual_start, actual_end, actual_duration_minutes, priority_code, owning_worker_id, regarding_objectid, regarding_object_type_code, regarding_object_id_name, created_on, created_by, modified_on, modified_by, state_code, status_code, deletion_state_code)
  VALUES (seq_w_activity_pointer_lst.nextval, p_activity_type_code, p_is_billed, p_subject, p_description, p_service_id, p_scheduled_start, p_scheduled_end, p_actual_start, p_actual_end, p_actual_duration_minutes, p_priority_code, p_owning_worker_id, p_regarding_objectid, p_regarding_object_type_code, p_regarding_object_id_name, p_created_on, p_created_by, p_modified_on, p_modified_by, p_state_code, p_status_code, p_deletion_state_code);
  p_flag := '0';
END;
$$
DELIMITER ;
