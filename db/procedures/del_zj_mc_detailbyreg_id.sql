-- Deletes all findings of the main check of a registration.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_zj_mc_detailbyreg_id(
  p_reg_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM zj_mc_detail WHERE mc_id IN (SELECT mc_id FROM zj_main_check WHERE reg_id = p_reg_id);
  p_flag := '0';
END;
$$
DELIMITER ;
