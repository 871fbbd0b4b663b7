-- Every registration has its state row (not checked out) from the start.
DELIMITER $$
CREATE OR REPLACE TRIGGER trg_tj_regist_state AFTER INSERT ON tj_regist FOR EACH ROW
BEGIN
  INSERT INTO tj_regist_state(reg_id, is_checkout) VALUES (:NEW.reg_id, 0);
END;
$$
DELIMITER ;
