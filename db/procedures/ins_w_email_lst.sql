-- Adds the e-mail details of an activity.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_email_lst(
  p_submitted_by IN VARCHAR2,
  p_direction_code IN NUMBER,
  p_category IN VARCHAR2,
  p_subcategory IN VARCHAR2,
  p_sender IN VARCHAR2,
  p_to_recipients IN VARCHAR2,
  p_delivery_receipt_requested IN NUMBER,
  p_read_receipt_requested IN NUMBER,
  p_delivery_attempts IN NUMBER,
  p_mime_type IN VARCHAR2,
  p_compressed IN NUMBER,
  p_tracking_token IN NUMBER,
  p_notifications IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  v_id NUMBER(10);
BEGIN
  -- The row belongs to the newest activity that has no w_email_lst row yet.
  SELECT max(activity_id) INTO v_id FROM w_activity_pointer_lst a WHERE NOT EXISTS (SELECT 1 FROM w_email_lst b WHERE b.activity_id = a.activity_id);
  IF v_id IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO w_email_lst(activity_id, submitted_by, direction_code, category, subcategory, sender, to_recipients, delivery_receipt_requested, read_receipt_requested, delivery_attempts, mime_type, compressed, tracking_token, notifications)
  VALUES (v_id, p_submitted_by, p_direction_code, p_category, p_subcategory, p_sender, p_to_recipients, p_delivery_receipt_requested, p_read_receipt_requested, p_delivery_attempts, p_mime_type, p_compressed, p_tracking_token, p_notifications);
  p_flag := '0';
END;
$$
DELIMITER ;
