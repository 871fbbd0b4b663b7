-- When a department's results on a registration were last saved.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetCheckDate(p_reg_id NUMBER, p_ksnameid NUMBER) RETURN DATE
AS
  r DATE;
BEGIN
  SELECT max(t.modify_time) INTO r FROM tj_check_item t JOIN xm_item i ON i.item_id = t.item_id
   WHERE t.reg_id = p_reg_id AND i.father = p_ksnameid;
  RETURN r;
END;
$$
DELIMITER ;
