-- A department's summary on a registration: the lines of its summary, joined by ';'.
DELIMITER $$
CREATE OR REPLACE FUNCTION getsummarysbyreg_idandksnameid(p_reg_id NUMBER, p_ksnameid NUMBER) RETURN VARCHAR2
AS
  r VARCHAR2(4000);
BEGIN
  SELECT group_concat(d.sum_content ORDER BY d.place SEPARATOR ';') INTO r
    FROM tj_ks_summary s JOIN tj_ks_sumary_detail d ON d.ks_summary_id = s.ks_summary_id
   WHERE s.reg_id = p_reg_id AND s.item_id = p_ksnameid;
  RETURN r;
END;
$$
DELIMITER ;
