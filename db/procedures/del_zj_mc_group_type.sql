-- Deletes a row of zj_mc_group_type; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_zj_mc_group_type(
  p_mc_group_type_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM zj_mc_group_type WHERE mc_group_type_id = p_mc_group_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
