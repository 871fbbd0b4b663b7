-- Confirms that the check-up of a registration is finished, with the departments and items left unchecked; E0002 when the registration is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_finish_confirm(
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_wjks IN VARCHAR2,
  p_wjxm IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_reg_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO tj_finish_confirm(tj_finish_confirm_id, reg_id, barcode, confirm_date, create_by, wjks, wjxm)
  SELECT seq_tj_finish_confirm.nextval, reg_id, barcode, sysdate, p_create_by, p_wjks, p_wjxm FROM tj_regist WHERE reg_id = p_reg_id;
  p_flag := '0';
END;
$$
DELIMITER ;
