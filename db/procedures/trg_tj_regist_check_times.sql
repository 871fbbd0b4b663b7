-- A registration written without its visit number (group members, bookings, imports) gets the client's next one,
-- as ins_tj_regist numbers it: the personal report finds the last visit's results by check_times - 1.
DELIMITER $$
CREATE OR REPLACE TRIGGER trg_tj_regist_check_times BEFORE INSERT ON tj_regist FOR EACH ROW
BEGIN
  IF :NEW.check_times IS NULL THEN
    :NEW.check_times := (SELECT count(*) + 1 FROM tj_regist WHERE cid = :NEW.cid);
  END IF;
END;
$$
DELIMITER ;
