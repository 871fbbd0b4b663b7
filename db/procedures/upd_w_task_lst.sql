-- Changes the task details of an activity; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_w_task_lst(
  p_activity_id IN NUMBER,
  p_category IN VARCHAR2,
  p_subcategory IN VARCHAR2,
  p_percent_complete IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE w_task_lst SET category = p_category, subcategory = p_subcategory, percent_complete = p_percent_complete
   WHERE activity_id = p_activity_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
