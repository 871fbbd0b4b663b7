-- Checks a registration in: numbers it for the day (check_in_sn) and overall (check_in_no, date and number); E0001 when it is checked in already, E0002 when the registration is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_check_in(
  p_reg_id IN NUMBER,
  p_barcode IN VARCHAR2,
  p_check_in_date IN DATE,
  p_check_card IN VARCHAR2,
  p_create_by IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_reg_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM tj_check_in WHERE reg_id = p_reg_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  SELECT count(*) + 1 INTO n FROM tj_check_in WHERE check_in_date >= trunc(nvl(p_check_in_date, sysdate)) AND check_in_date < trunc(nvl(p_check_in_date, sysdate)) + interval 1 day;
  INSERT INTO tj_check_in(tj_check_in_id, reg_id, barcode, check_in_date, check_in_no, check_in_sn, check_card, create_by, modify_by, use_state_id)
  VALUES (seq_tj_check_in.nextval, p_reg_id, p_barcode, nvl(p_check_in_date, sysdate), to_char(nvl(p_check_in_date, sysdate), 'yyyymmdd') || lpad(n, 4, '0'), n,
          p_check_card, p_create_by, p_modify_by, p_use_state_id);
  p_flag := '0';
END;
$$
DELIMITER ;
