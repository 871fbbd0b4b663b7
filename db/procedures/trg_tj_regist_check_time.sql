-- A registration moved into the check (state 3, 检中) logs the time in tj_reg_time, where the check date is read.
DELIMITER $$
CREATE OR REPLACE TRIGGER trg_tj_regist_check_time AFTER UPDATE ON tj_regist FOR EACH ROW
BEGIN
  IF :NEW.check_state_id = 3 AND nvl(:OLD.check_state_id, 0) <> 3 THEN
    INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time)
    VALUES (seq_tj_reg_time.nextval, :NEW.reg_id, :NEW.modify_by, 3, sysdate);
  END IF;
END;
$$
DELIMITER ;
