-- Adds the fax details of an activity.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_fax_lst(
  p_fax_number IN VARCHAR2,
  p_direction_code IN NUMBER,
  p_cover_page_name IN VARCHAR2,
  p_category IN VARCHAR2,
  p_subcategory IN VARCHAR2,
  p_subscription IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  v_id NUMBER(10);
BEGIN
  -- The row belongs to the newest activity that has no w_fax_lst row yet.
  SELECT max(activity_id) INTO v_id FROM w_activity_pointer_lst a WHERE NOT EXISTS (SELECT 1 FROM w_fax_lst b WHERE b.activity_id = a.activity_id);
  IF v_id IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO w_fax_lst(activity_id, fax_number, direction_code, cover_page_name, category, subcategory, subscription)
  VALUES (v_id, p_fax_number, p_direction_code, p_cover_page_name, p_category, p_subcategory, p_subscription);
  p_flag := '0';
END;
$$
DELIMITER ;
