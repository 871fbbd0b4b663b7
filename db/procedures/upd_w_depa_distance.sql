-- Changes the walking time from one department to another; E0001 when it is there already, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_w_depa_distance(
  p_depa_distance_id IN NUMBER,
  p_depa_id IN NUMBER,
  p_target_depa_id IN NUMBER,
  p_seconds IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM w_depa_distance WHERE depa_id = p_depa_id AND target_depa_id = p_target_depa_id AND depa_distance_id <> p_depa_distance_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE w_depa_distance SET depa_id = p_depa_id, target_depa_id = p_target_depa_id, seconds = p_seconds
   WHERE depa_distance_id = p_depa_distance_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
