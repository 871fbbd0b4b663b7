-- Books a check-up with no package (check state 0 until registered); E0001 when the barcode is taken, E0002 when the client is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_booking_nothasmeal(
  p_cid IN NUMBER,
  p_barcode IN VARCHAR2,
  p_trade_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_card_code IN VARCHAR2,
  p_discount IN NUMBER,
  p_clerk_code IN VARCHAR2,
  p_clerk_name IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_new_reg_id OUT NUMBER)
AS
  n NUMBER(10);
  v_age NUMBER(10);
BEGIN
  p_new_reg_id := 0;
  SELECT count(*) INTO n FROM tj_regist WHERE barcode = p_barcode;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  SELECT count(*), max(timestampdiff(YEAR, birthday, sysdate)) INTO n, v_age FROM kh_client WHERE cid = p_cid;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  SELECT seq_tj_regist.nextval INTO p_new_reg_id FROM dual;
  INSERT INTO tj_regist(reg_id, cid, barcode, check_state_id, trade_type_id, create_by, memo, card_code, discount, clerk_code, clerk_name, reg_age, place, create_time)
  VALUES (p_new_reg_id, p_cid, p_barcode, 22, p_trade_type_id, p_create_by, p_memo, p_card_code, p_discount, p_clerk_code, p_clerk_name, v_age, p_new_reg_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
