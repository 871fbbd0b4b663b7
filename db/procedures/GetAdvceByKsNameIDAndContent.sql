-- The advice text for a department's check result: the worker's own advice (zj_m_advice_person) when a worker is
-- given, else the common one (zj_m_advice); an empty worker ('', which Oracle reads as null) is none. p_type is the kind of
-- advice asked for; one kind is kept here.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetAdvceByKsNameIDAndContent(p_ksnameid NUMBER, p_check_result VARCHAR2, p_type NUMBER, p_worker_id VARCHAR2) RETURN VARCHAR2
AS
  v_advice VARCHAR2(4000);
BEGIN
  IF nullif(p_worker_id, '') IS NOT NULL THEN
    SELECT max(advice) INTO v_advice FROM zj_m_advice_person
     WHERE item_id = p_ksnameid AND familiar_check_result = p_check_result AND worker_id = p_worker_id;
  ELSE
    SELECT max(advice) INTO v_advice FROM zj_m_advice WHERE item_id = p_ksnameid AND familiar_check_result = p_check_result;
  END IF;
  RETURN v_advice;
END;
$$
DELIMITER ;
