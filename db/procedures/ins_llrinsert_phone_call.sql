-- Adds a phone-call activity to a work queue, as w_service.insert_Phone_Call does (p_flag 0).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_llrinsert_phone_call(
  p_queue_id IN NUMBER,
  p_is_billed IN NUMBER,
  p_subject IN VARCHAR2,
  p_description IN VARCHAR2,
  p_service_id IN NUMBER,
  p_scheduled_start IN DATE,
  p_scheduled_end IN DATE,
  p_actual_duration_minutes IN NUMBER,
  p_priority_code IN NUMBER,
  p_regarding_objectid IN NUMBER,
  p_regarding_object_type_code IN NUMBER,
  p_regarding_object_id_name IN VARCHAR2,
  p_state_code IN NUMBER,
  p_status_code IN NUMBER,
  p_phone_number IN VARCHAR2,
  p_direction_code IN NUMBER,
  p_category IN VARCHAR2,
  p_subcategory IN VARCHAR2,
  p_subscription IN VARCHAR2,
  p_worker_id IN NUMBER,
  p_flag OUT NUMBER)
AS
BEGIN
  w_service.insert_Phone_Call(p_queue_id, p_is_billed, p_subject, p_description, p_service_id, p_scheduled_start, p_scheduled_end, p_actual_duration_minutes, p_priority_code, p_regarding_objectid, p_regarding_object_type_code, p_regarding_object_id_name, p_state_code, p_status_code, p_phone_number, p_direction_code, p_category, p_subcategory, p_subscription, p_worker_id, p_flag);
END;
$$
DELIMITER ;
