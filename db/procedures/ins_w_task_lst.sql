-- Adds the task details of an activity.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_task_lst(
  p_category IN VARCHAR2,
  p_subcategory IN VARCHAR2,
  p_percent_complete IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  v_id NUMBER(10);
BEGIN
  -- The row belongs to the newest activity that has no w_task_lst row yet.
  SELECT max(activity_id) INTO v_id FROM w_activity_pointer_lst a WHERE NOT EXISTS (SELECT 1 FROM w_task_lst b WHERE b.activity_id = a.activity_id);
  IF v_id IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO w_task_lst(activity_id, category, subcategory, percent_complete)
  VALUES (v_id, p_category, p_subcategory, p_percent_complete);
  p_flag := '0';
END;
$$
DELIMITER ;
