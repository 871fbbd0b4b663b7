-- Registers a check-up for a client; E0001 when the barcode is taken, E0002 when the client is missing.
-- The age at registration comes from the client's birthday; the discount given back is the registration's (1 = none).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_regist(
  p_cid IN NUMBER,
  p_barcode IN VARCHAR2,
  p_check_state_id IN NUMBER,
  p_trade_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_card_code IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_new_reg_id OUT NUMBER,
  p_discount OUT NUMBER)
AS
  n NUMBER(10);
  v_age NUMBER(10);
BEGIN
  p_new_reg_id := 0;
  p_discount := 1;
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
  p_new_reg_id := seq_tj_regist.nextval;
  INSERT INTO tj_regist(reg_id, cid, barcode, check_state_id, trade_type_id, create_by, memo, card_code, discount, reg_age, check_times, place, create_time)
  VALUES (p_new_reg_id, p_cid, p_barcode, p_check_state_id, p_trade_type_id, p_create_by, p_memo, p_card_code, p_discount, v_age,
          (SELECT count(*) + 1 FROM tj_regist WHERE cid = p_cid), p_new_reg_id, sysdate);
  INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time) VALUES (seq_tj_reg_time.nextval, p_new_reg_id, p_create_by, p_check_state_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
