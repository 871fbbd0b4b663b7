-- A department's check state on a registration, as GetKsCheckState gives it (已检, 未检完, 未检, 无).
DELIMITER $$
CREATE OR REPLACE FUNCTION GetKsCheckState_GZL(p_reg_id NUMBER, p_ks_id NUMBER) RETURN VARCHAR2
AS
BEGIN
  RETURN GetKsCheckState(p_reg_id, p_ks_id);
END;
$$
DELIMITER ;
