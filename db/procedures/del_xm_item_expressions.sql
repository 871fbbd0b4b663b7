-- Deletes rows of xm_item_expressions; E0003 when one may not be deleted, E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_xm_item_expressions(
  p_item_expressions_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_item_expressions WHERE item_expressions_id = p_item_expressions_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM xm_item_expressions WHERE item_expressions_id = p_item_expressions_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
