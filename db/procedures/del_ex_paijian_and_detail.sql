-- Deletes a group's check-up schedule with its days; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_ex_paijian_and_detail(
  p_pj_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM ex_paijian_detail WHERE pj_id = p_pj_id;
  DELETE FROM ex_paijian WHERE pj_id = p_pj_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
