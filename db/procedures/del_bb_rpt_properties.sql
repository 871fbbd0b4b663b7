-- Deletes a property of a report; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_bb_rpt_properties(
  p_properties_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM bb_rpt_properties WHERE bb_rpt_properties.properties_id = p_properties_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
