-- Adds the walking time from one department to another; E0001 when it is there already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_depa_distance(
  p_depa_id IN NUMBER,
  p_target_depa_id IN NUMBER,
  p_seconds IN NUMBER,
  p_created_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM w_depa_distance WHERE depa_id = p_depa_id AND target_depa_id = p_target_depa_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO w_depa_distance(depa_distance_id, depa_id, target_depa_id, seconds, created_by, created_time)
  VALUES (seq_w_depa_distance.nextval, p_depa_id, p_target_depa_id, p_seconds, p_created_by, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
