-- Name of the top of the item tree above a combo's items.
DELIMITER $$
CREATE OR REPLACE FUNCTION Get_TopKsTypeName_ByComID(p_com_id NUMBER) RETURN VARCHAR2
AS
  v_id NUMBER(10);
  v_father NUMBER(10);
  r VARCHAR2(200);
  i NUMBER(10) := 0;
BEGIN
  SELECT max(d.item_id) INTO v_id FROM tc_com_detail d WHERE d.com_id = p_com_id;
  WHILE v_id IS NOT NULL AND i < 20 LOOP
    SELECT max(item_name), max(father) INTO r, v_father FROM xm_item WHERE item_id = v_id;
    IF v_father IS NULL OR v_father = 0 OR v_father = v_id THEN
      RETURN r;
    END IF;
    v_id := v_father;
    i := i + 1;
  END LOOP;
  RETURN r;
END;
$$
DELIMITER ;
