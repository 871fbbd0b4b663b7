-- Deletes the descriptive results of a member check-up.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_wz_result_bewrite(
  p_wz_hy_reg_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM wz_result_bewrite WHERE wz_hy_reg_id = p_wz_hy_reg_id;
  p_flag := '0';
END;
$$
DELIMITER ;
