-- Marks as checked the combos of a registration whose items belong to a department (the items' father); E0002 when the registration is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_p_meal_comid_ischeck(
  p_reg_id IN NUMBER,
  p_ksnameid IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_reg_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  UPDATE tj_person_meal SET is_checked = 1, modify_time = sysdate
   WHERE reg_id = p_reg_id
     AND com_id IN (SELECT d.com_id FROM tc_com_detail d JOIN xm_item i ON i.item_id = d.item_id WHERE i.father = p_ksnameid);
  p_flag := '0';
END;
$$
DELIMITER ;
