-- Adds a work queue; E0001 when it is there already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_queue_lst(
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
  SELECT count(*) INTO n FROM w_queue_lst WHERE name = p_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO w_queue_lst(queue_id, queue_type_code, parent_id, name, description, primary_worker_id, owner_worker_id, emailaddress, priority_code, created_on, created_by, modified_on, modified_by, state_code, status_code, deletion_state_code)
  VALUES (seq_w_queue_lst.nextval, p_queue_type_code, p_parent_id, p_name, p_description, p_primary_worker_id, p_owner_worker_id, p_emailaddress, p_priority_code, p_created_on, p_created_by, p_modified_on, p_modified_by, p_state_code, p_status_code, p_deletion_state_code);
  p_flag := '0';
END;
$$
DELIMITER ;
