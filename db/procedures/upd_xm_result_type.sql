-- Changes a row of xm_result_type; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_result_type(
  p_result_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_result_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_result_type WHERE result_type_name = p_result_type_name AND result_type_id <> p_result_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE xm_result_type SET modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         result_type_name = p_result_type_name,
         memo = p_memo,
         place = p_place,
         "key" = p_key,
         is_defalt_show = p_is_defalt_show,
         is_show = p_is_show,
         can_del = p_can_del,
         modify_time = sysdate,
         pym = f_pym(p_result_type_name)
   WHERE result_type_id = p_result_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
