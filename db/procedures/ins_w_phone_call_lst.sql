-- Adds the phone-call details of an activity.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_phone_call_lst(
  p_phone_number IN VARCHAR2,
  p_direction_code IN NUMBER,
  p_category IN VARCHAR2,
  p_subcategory IN VARCHAR2,
  p_subscription IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  v_id NUMBER(10);
BEGIN
  -- The row belongs to the newest activity that has no w_phone_call_lst row yet.
  SELECT max(activity_id) INTO v_id FROM w_activity_pointer_lst a WHERE NOT EXISTS (SELECT 1 FROM w_phone_call_lst b WHERE b.activity_id = a.activity_id);
  IF v_id IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO w_phone_call_lst(activity_id, phone_number, direction_code, category, subcategory, subscription)
  VALUES (v_id, p_phone_number, p_direction_code, p_category, p_subcategory, p_subscription);
  p_flag := '0';
END;
$$
DELIMITER ;
