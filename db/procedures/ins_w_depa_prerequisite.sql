-- Adds a department that must be visited before another; E0001 when it is there already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_depa_prerequisite(
  p_depa_id IN NUMBER,
  p_prep_depa_id IN NUMBER,
  p_created_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM w_depa_prerequisite WHERE depa_id = p_depa_id AND prep_depa_id = p_prep_depa_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO w_depa_prerequisite(depa_prerequisite_id, depa_id, prep_depa_id, created_by, created_time)
  VALUES (seq_w_depa_prerequisite.nextval, p_depa_id, p_prep_depa_id, p_created_by, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
