-- Changes the e-mail details of an activity; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_w_email_lst(
  p_activity_id IN NUMBER,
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
BEGIN
  UPDATE w_email_lst SET submitted_by = p_submitted_by, direction_code = p_direction_code, category = p_category, subcategory = p_subcategory, sender = p_sender, to_recipients = p_to_recipients, delivery_receipt_requested = p_delivery_receipt_requested, read_receipt_requested = p_read_receipt_requested, delivery_attempts = p_delivery_attempts, mime_type = p_mime_type, compressed = p_compressed, tracking_token = p_tracking_token, notifications = p_notifications
   WHERE activity_id = p_activity_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
