-- Changes a work queue; E0001 when it is there already, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_w_queue_lst(
  p_queue_id IN NUMBER,
  p_queue_type_code IN NUMBER,
  p_parent_id IN NUMBER,
  p_name IN VARCHAR2,
  p_description IN VARCHAR2,
  p_primary_worker_id IN NUMBER,
  p_owner_worker_id IN NUMBER,
  p_emailaddress IN VARCHAR2,
  p_priority_code IN NUMBER,
  p_created_on IN DATE,
  p_created_by IN NUMBER,
  p_modified_on IN DATE,
  p_modified_by IN NUMBER,
  p_state_code IN NUMBER,
  p_status_code IN NUMBER,
  p_deletion_state_code IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM w_queue_lst WHERE name = p_name AND queue_id <> p_queue_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE w_queue_lst SET queue_type_code = p_queue_type_code, parent_id = p_parent_id, name = p_name, description = p_description, primary_worker_id = p_primary_worker_id, owner_worker_id = p_owner_worker_id, emailaddress = p_emailaddress, priority_code = p_priority_code, created_on = p_created_on, created_by = p_created_by, modified_on = p_modified_on, modified_by = p_modified_by, state_code = p_state_code, status_code = p_status_code, deletion_state_code = p_deletion_state_code
   WHERE queue_id = p_queue_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
