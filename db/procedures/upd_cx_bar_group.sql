-- Changes a row of cx_bar_group; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_cx_bar_group(
  p_bar_gr_id IN NUMBER,
  p_tube_clour_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_bar_gr_type_id IN NUMBER,
  p_bar_gr_name IN VARCHAR2,
  p_key IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_is_after_eat IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM cx_bar_group WHERE bar_gr_name = p_bar_gr_name AND bar_gr_id <> p_bar_gr_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE cx_bar_group SET tube_clour_type_id = p_tube_clour_type_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         bar_gr_type_id = p_bar_gr_type_id,
         bar_gr_name = p_bar_gr_name,
         "key" = p_key,
         place = p_place,
         memo = p_memo,
         is_after_eat = p_is_after_eat,
         modify_time = sysdate,
         pym = f_pym(p_bar_gr_name)
   WHERE bar_gr_id = p_bar_gr_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
