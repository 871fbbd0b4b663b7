-- Deletes the whole main check of a registration (findings, diagnoses, versions); E0002 when it has none.
DELIMITER $$
CREATE OR REPLACE PROCEDURE delete_zj_kh_all(
  p_reg_id IN NUMBER,
  p_CREATE_BY IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM zj_mc_detail WHERE mc_id IN (SELECT mc_id FROM zj_main_check WHERE reg_id = p_reg_id);
  DELETE FROM zj_mc_diagnose WHERE mc_id IN (SELECT mc_id FROM zj_main_check WHERE reg_id = p_reg_id);
  DELETE FROM zj_main_check_hst WHERE reg_id = p_reg_id;
  DELETE FROM zj_main_check WHERE reg_id = p_reg_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
