-- A registration given a salesperson keeps him in tj_reg_clerk, where the guide sheets, accounts and statistics read him.
DELIMITER $$
CREATE OR REPLACE TRIGGER trg_tj_regist_clerk AFTER INSERT ON tj_regist FOR EACH ROW
BEGIN
  IF nullif(:NEW.clerk_code, '') IS NOT NULL OR nullif(:NEW.clerk_name, '') IS NOT NULL THEN
    INSERT INTO tj_reg_clerk(reg_clerk_id, reg_id, clerk_code, clerk_name, create_by, modify_by)
    VALUES (seq_tj_reg_clerk.nextval, :NEW.reg_id, :NEW.clerk_code, :NEW.clerk_name, :NEW.create_by, :NEW.create_by);
  END IF;
END;
$$
DELIMITER ;
