-- Outgoing-message service: what is waiting to be sent, finishing an activity once it is sent, and adding
-- an e-mail, short message, phone call, letter, fax or appointment activity to a work queue (p_flag 0).
DELIMITER $$
CREATE OR REPLACE PACKAGE w_service AS
  PROCEDURE get_need_send_sms_count(p_Worker_ID IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE get_need_send_email_count(p_Worker_ID IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE finish_activity(p_activity_id IN NUMBER, p_Worker_ID IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE insert_mail(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_submitted_by IN VARCHAR2, p_direction_code IN NUMBER, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_sender IN VARCHAR2, p_to_recipients IN VARCHAR2, p_delivery_receipt_requested IN NUMBER, p_read_receipt_requested IN NUMBER, p_delivery_attempts IN NUMBER, p_mime_type IN VARCHAR2, p_compressed IN NUMBER, p_tracking_token IN VARCHAR2, p_notifications IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE insert_Short_Message(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_phone_number IN VARCHAR2, p_direction_code IN NUMBER, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_subscription IN VARCHAR2, p_worker_id IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE insert_Phone_Call(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_phone_number IN VARCHAR2, p_direction_code IN NUMBER, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_subscription IN VARCHAR2, p_worker_id IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE insert_leter(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_letter_address IN VARCHAR2, p_direction_code IN NUMBER, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_subscription IN VARCHAR2, p_worker_id IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE insert_fax(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_fax_number IN VARCHAR2, p_direction_code IN NUMBER, p_cover_page_name IN VARCHAR2, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_subscription IN VARCHAR2, p_worker_id IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE insert_Appointment(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_is_all_day_event IN NUMBER, p_location IN VARCHAR2, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_subscription IN VARCHAR2, p_worker_id IN NUMBER, p_flag OUT NUMBER);
  FUNCTION get_client_service_mode(p_cid IN NUMBER) RETURN NUMBER;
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
  -- A new activity of kind p_type (1 e-mail, 2 short message, 3 phone call, 4 letter, 5 fax, 7 appointment),
  -- entered into work queue p_queue_id; gives back its id.
  FUNCTION new_activity(p_type IN NUMBER, p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_worker_id IN NUMBER) RETURN NUMBER AS
    v_id NUMBER(10);
  BEGIN
    v_id := seq_w_activity_pointer_lst.nextval;
    INSERT INTO w_activity_pointer_lst(activity_id, activity_type_code, is_billed, subject, description, service_id, scheduled_start, scheduled_end, actual_duration_minutes, priority_code, owning_worker_id, regarding_objectid, regarding_object_type_code, regarding_object_id_name, created_on, created_by, modified_on, modified_by, state_code, status_code, deletion_state_code)
    VALUES (v_id, p_type, p_is_billed, p_subject, p_description, p_service_id, p_scheduled_start, p_scheduled_end, p_actual_duration_minutes, p_priority_code, p_worker_id, p_regarding_objectid, p_regarding_object_type_code, p_regarding_object_id_name, sysdate, p_worker_id, sysdate, p_worker_id, p_state_code, p_status_code, 0);
    INSERT INTO w_queue_item_lst(queue_item_id, queue_id, object_id, object_type_code, title, entered_on, priority_code, created_on, created_by, modified_on, modified_by, state_code, status_code, deletion_state_code)
    VALUES (seq_w_queue_item_lst.nextval, p_queue_id, v_id, p_type, p_subject, sysdate, p_priority_code, sysdate, p_worker_id, sysdate, p_worker_id, 0, 0, 0);
    RETURN v_id;
  END;
  PROCEDURE insert_mail(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_submitted_by IN VARCHAR2, p_direction_code IN NUMBER, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_sender IN VARCHAR2, p_to_recipients IN VARCHAR2, p_delivery_receipt_requested IN NUMBER, p_read_receipt_requested IN NUMBER, p_delivery_attempts IN NUMBER, p_mime_type IN VARCHAR2, p_compressed IN NUMBER, p_tracking_token IN VARCHAR2, p_notifications IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
    v_id NUMBER(10);
  BEGIN
    v_id := new_activity(1, p_queue_id, p_is_billed, p_subject, p_description, p_service_id, p_scheduled_start, p_scheduled_end, p_actual_duration_minutes, p_priority_code, p_regarding_objectid, p_regarding_object_type_code, p_regarding_object_id_name, p_state_code, p_status_code, p_worker_id);
    INSERT INTO w_email_lst(activity_id, submitted_by, direction_code, category, subcategory, sender, to_recipients, delivery_receipt_requested, read_receipt_requested, delivery_attempts, mime_type, compressed, tracking_token, notifications)
    VALUES (v_id, p_submitted_by, p_direction_code, p_category, p_subcategory, p_sender, p_to_recipients, p_delivery_receipt_requested, p_read_receipt_requested, p_delivery_attempts, p_mime_type, p_compressed, p_tracking_token, p_notifications);
    p_flag := 0;
  END;
  PROCEDURE insert_Short_Message(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_phone_number IN VARCHAR2, p_direction_code IN NUMBER, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_subscription IN VARCHAR2, p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
    v_id NUMBER(10);
  BEGIN
    v_id := new_activity(2, p_queue_id, p_is_billed, p_subject, p_description, p_service_id, p_scheduled_start, p_scheduled_end, p_actual_duration_minutes, p_priority_code, p_regarding_objectid, p_regarding_object_type_code, p_regarding_object_id_name, p_state_code, p_status_code, p_worker_id);
    INSERT INTO w_short_message_lst(activity_id, phone_number, direction_code, category, subcategory, subscription)
    VALUES (v_id, p_phone_number, p_direction_code, p_category, p_subcategory, p_subscription);
    p_flag := 0;
  END;
  PROCEDURE insert_Phone_Call(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_phone_number IN VARCHAR2, p_direction_code IN NUMBER, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_subscription IN VARCHAR2, p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
    v_id NUMBER(10);
  BEGIN
    v_id := new_activity(3, p_queue_id, p_is_billed, p_subject, p_description, p_service_id, p_scheduled_start, p_scheduled_end, p_actual_duration_minutes, p_priority_code, p_regarding_objectid, p_regarding_object_type_code, p_regarding_object_id_name, p_state_code, p_status_code, p_worker_id);
    INSERT INTO w_phone_call_lst(activity_id, phone_number, direction_code, category, subcategory, subscription)
    VALUES (v_id, p_phone_number, p_direction_code, p_category, p_subcategory, p_subscription);
    p_flag := 0;
  END;
  PROCEDURE insert_leter(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_letter_address IN VARCHAR2, p_direction_code IN NUMBER, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_subscription IN VARCHAR2, p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
    v_id NUMBER(10);
  BEGIN
    v_id := new_activity(4, p_queue_id, p_is_billed, p_subject, p_description, p_service_id, p_scheduled_start, p_scheduled_end, p_actual_duration_minutes, p_priority_code, p_regarding_objectid, p_regarding_object_type_code, p_regarding_object_id_name, p_state_code, p_status_code, p_worker_id);
    INSERT INTO w_letter_lst(activity_id, address, direction_code, category, subcategory, subscription)
    VALUES (v_id, p_letter_address, p_direction_code, p_category, p_subcategory, p_subscription);
    p_flag := 0;
  END;
  PROCEDURE insert_fax(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_fax_number IN VARCHAR2, p_direction_code IN NUMBER, p_cover_page_name IN VARCHAR2, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_subscription IN VARCHAR2, p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
    v_id NUMBER(10);
  BEGIN
    v_id := new_activity(5, p_queue_id, p_is_billed, p_subject, p_description, p_service_id, p_scheduled_start, p_scheduled_end, p_actual_duration_minutes, p_priority_code, p_regarding_objectid, p_regarding_object_type_code, p_regarding_object_id_name, p_state_code, p_status_code, p_worker_id);
    INSERT INTO w_fax_lst(activity_id, fax_number, direction_code, cover_page_name, category, subcategory, subscription)
    VALUES (v_id, p_fax_number, p_direction_code, p_cover_page_name, p_category, p_subcategory, p_subscription);
    p_flag := 0;
  END;
  PROCEDURE insert_Appointment(p_queue_id IN NUMBER, p_is_billed IN NUMBER, p_subject IN VARCHAR2, p_description IN VARCHAR2, p_service_id IN NUMBER, p_scheduled_start IN DATE, p_scheduled_end IN DATE, p_actual_duration_minutes IN NUMBER, p_priority_code IN NUMBER, p_regarding_objectid IN NUMBER, p_regarding_object_type_code IN NUMBER, p_regarding_object_id_name IN VARCHAR2, p_state_code IN NUMBER, p_status_code IN NUMBER, p_is_all_day_event IN NUMBER, p_location IN VARCHAR2, p_category IN VARCHAR2, p_subcategory IN VARCHAR2, p_subscription IN VARCHAR2, p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
    v_id NUMBER(10);
  BEGIN
    v_id := new_activity(7, p_queue_id, p_is_billed, p_subject, p_description, p_service_id, p_scheduled_start, p_scheduled_end, p_actual_duration_minutes, p_priority_code, p_regarding_objectid, p_regarding_object_type_code, p_regarding_object_id_name, p_state_code, p_status_code, p_worker_id);
    INSERT INTO w_appointment_lst(activity_id, is_all_day_event, location, category, subcategory, subscription)
    VALUES (v_id, p_is_all_day_event, p_location, p_category, p_subcategory, p_subscription);
    p_flag := 0;
  END;
  -- How a client is reached: 11 e-mail, 12 short message, 13 phone, 15 letter, by the first kind of contact
  -- (kh_client_contact.contact_type_id 3 e-mail, 1 mobile, 2 phone, 6 address) the client has; 0 when none.
  FUNCTION get_client_service_mode(p_cid IN NUMBER) RETURN NUMBER AS
    v_type NUMBER(10);
  BEGIN
    SELECT min(decode(contact_type_id, 3, 1, 1, 2, 2, 3, 6, 4)) INTO v_type FROM kh_client_contact
     WHERE cid = p_cid AND contact_type_id IN (1, 2, 3, 6);
    RETURN nvl(decode(v_type, 1, 11, 2, 12, 3, 13, 4, 15), 0);
  END;
END;
$$
DELIMITER ;
