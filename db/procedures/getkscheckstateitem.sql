-- The names of a department's items not yet checked on a registration, joined by ','; null when none is left.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetKsCheckStateItem(p_reg_id NUMBER, p_ks_id NUMBER) RETURN VARCHAR2
AS
  v VARCHAR2(2000);
BEGIN
  FOR r IN (SELECT i.item_name FROM tj_check_item t JOIN xm_item i ON i.item_id = t.item_id
             WHERE t.reg_id = p_reg_id AND i.father = p_ks_id AND nvl(t.is_checked, 0) = 0 ORDER BY i.place, i.item_id) LOOP
    v := CASE WHEN v IS NULL THEN r.item_name ELSE v || ',' || r.item_name END;
  END LOOP;
  RETURN v;
END;
$$
DELIMITER ;
