-- Deletes rows of cx_bar_gr_com; E0003 when one may not be deleted, E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_cx_bar_gr_com(
  p_bar_gr_id IN NUMBER,
  p_com_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM cx_bar_gr_com WHERE bar_gr_id = p_bar_gr_id AND com_id = p_com_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM cx_bar_gr_com WHERE bar_gr_id = p_bar_gr_id AND com_id = p_com_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
