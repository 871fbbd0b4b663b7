-- Changes the fax details of an activity; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_w_fax_lst(
  p_activity_id IN NUMBER,
  p_fax_number IN VARCHAR2,
  p_direction_code IN NUMBER,
  p_cover_page_name IN VARCHAR2,
  p_category IN VARCHAR2,
  p_subcategory IN VARCHAR2,
  p_subscription IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE w_fax_lst SET fax_number = p_fax_number, direction_code = p_direction_code, cover_page_name = p_cover_page_name, category = p_category, subcategory = p_subcategory, subscription = p_subscription
   WHERE activity_id = p_activity_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
