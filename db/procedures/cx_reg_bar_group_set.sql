-- Keeps a registration's laboratory barcodes (cx_reg_bar_group, one a barcode group) in step with its combos: after combo
-- p_com_id is put on or taken off the registration, each group holding it lists the registration's combos in it
-- (com_ids, com_names), is opened with a new barcode for its first combo and dropped with its last.
DELIMITER $$
CREATE OR REPLACE PROCEDURE cx_reg_bar_group_set(
  p_reg_id IN NUMBER,
  p_com_id IN NUMBER,
  p_create_by IN NUMBER)
AS
  v_ids VARCHAR2(500);
  v_names VARCHAR2(500);
BEGIN
  FOR g IN (SELECT DISTINCT bar_gr_id FROM cx_bar_gr_com WHERE com_id = p_com_id) LOOP
    SELECT group_concat(c.com_id ORDER BY c.com_id SEPARATOR ','), group_concat(c.com_name ORDER BY c.com_id SEPARATOR ',') INTO v_ids, v_names
      FROM tj_person_meal m JOIN tc_com c ON c.com_id = m.com_id
     WHERE m.reg_id = p_reg_id AND m.com_id IN (SELECT bc.com_id FROM cx_bar_gr_com bc WHERE bc.bar_gr_id = g.bar_gr_id);
    IF v_ids IS NULL THEN
      DELETE FROM cx_reg_bar_group WHERE reg_id = p_reg_id AND bar_gr_id = g.bar_gr_id;
    ELSE
      UPDATE cx_reg_bar_group SET com_ids = v_ids, com_names = v_names WHERE reg_id = p_reg_id AND bar_gr_id = g.bar_gr_id;
      IF SQL%ROWCOUNT = 0 THEN
        INSERT INTO cx_reg_bar_group(reg_bar_gr_id, reg_id, bar_gr_id, create_by, create_time, com_ids, com_names)
        VALUES (seq_cx_reg_bar_group.nextval, p_reg_id, g.bar_gr_id, p_create_by, sysdate, v_ids, v_names);
      END IF;
    END IF;
  END LOOP;
END;
$$
DELIMITER ;
