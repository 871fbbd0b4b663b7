-- A combo taken off a registration leaves its laboratory barcode groups, dropping a group left empty (cx_reg_bar_group_set).
DELIMITER $$
CREATE OR REPLACE TRIGGER trg_tj_person_meal_bar_group_del AFTER DELETE ON tj_person_meal FOR EACH ROW
BEGIN
  cx_reg_bar_group_set(:OLD.reg_id, :OLD.com_id, NULL);
END;
$$
DELIMITER ;
