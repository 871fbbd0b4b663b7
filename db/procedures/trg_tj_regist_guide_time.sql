-- A guide sheet taken back (guide_b_state_id 2) logs state 21 in tj_reg_time, one made void (3) state 50: the guide history and the dashboard read them there.
DELIMITER $$
CREATE OR REPLACE TRIGGER trg_tj_regist_guide_time AFTER UPDATE ON tj_regist FOR EACH ROW
BEGIN
  IF :NEW.guide_b_state_id IN (2, 3) AND nvl(:OLD.guide_b_state_id, 0) <> :NEW.guide_b_state_id THEN
    INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time)
    VALUES (seq_tj_reg_time.nextval, :NEW.reg_id, :NEW.modify_by, decode(:NEW.guide_b_state_id, 2, 21, 50), sysdate);
  END IF;
END;
$$
DELIMITER ;
