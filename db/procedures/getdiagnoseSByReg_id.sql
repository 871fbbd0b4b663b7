-- A main check's diagnoses, joined by ';'.
DELIMITER $$
CREATE OR REPLACE FUNCTION getdiagnoseSByReg_id(p_mc_id NUMBER) RETURN VARCHAR2
AS
  r VARCHAR2(4000);
BEGIN
  SELECT group_concat(d.diagnose_result ORDER BY d.main_check_diagnose_id SEPARATOR ';') INTO r FROM zj_mc_diagnose d WHERE d.mc_id = p_mc_id;
  RETURN r;
END;
$$
DELIMITER ;
