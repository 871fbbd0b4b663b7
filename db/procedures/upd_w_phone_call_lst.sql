-- Changes the phone-call details of an activity; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_w_phone_call_lst(
  p_activity_id IN NUMBER,
  p_phone_number IN VARCHAR2,
  p_direction_code IN NUMBER,
  p_category IN VARCHAR2,
  p_subcategory IN VARCHAR2,
  p_subscription IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE w_phone_call_lst SET phone_number = p_phone_number, direction_code = p_direction_code, category = p_category, subcategory = p_subcategory, subscription = p_subscription
   WHERE activity_id = p_activity_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
