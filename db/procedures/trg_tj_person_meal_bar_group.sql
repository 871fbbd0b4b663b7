-- A combo put on a registration opens or joins its laboratory barcode groups (cx_reg_bar_group_set).
DELIMITER $$
CREATE OR REPLACE TRIGGER trg_tj_person_meal_bar_group AFTER INSERT ON tj_person_meal FOR EACH ROW
BEGIN
  cx_reg_bar_group_set(:NEW.reg_id, :NEW.com_id, :NEW.create_by);
END;
$$
DELIMITER ;
