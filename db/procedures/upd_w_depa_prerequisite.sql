-- Changes a department that must be visited before another; E0001 when it is there already, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_w_depa_prerequisite(
  p_depa_prerequisite_id IN NUMBER,
  p_depa_id IN NUMBER,
  p_prep_depa_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM w_depa_prerequisite WHERE depa_id = p_depa_id AND prep_depa_id = p_prep_depa_id AND depa_prerequisite_id <> p_depa_prerequisite_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE w_depa_prerequisite SET depa_id = p_depa_id, prep_depa_id = p_prep_depa_id
   WHERE depa_prerequisite_id = p_depa_prerequisite_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
