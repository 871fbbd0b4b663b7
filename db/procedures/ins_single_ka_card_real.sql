-- Makes a member card with its opening money (logged as '1'); E0001 when the card code is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_Single_KA_CARD_REAL(
  p_card_code IN VARCHAR2,
  p_card_type_detail_id IN NUMBER,
  p_create_by IN NUMBER,
  p_modify_by IN NUMBER,
  p_card_state IN NUMBER,
  p_password IN VARCHAR2,
  p_money IN NUMBER,
  p_REAL_MONEY IN NUMBER,
  p_memo IN VARCHAR2,
  p_num_in_card IN VARCHAR2,
  p_name IN VARCHAR2,
  p_address IN VARCHAR2,
  p_befor IN VARCHAR2,
  p_after IN VARCHAR2,
  p_ip IN VARCHAR2,
  p_dateup IN VARCHAR2,
  p_datadown IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ka_card WHERE card_code = p_card_code;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_ka_card.nextval;
  INSERT INTO ka_card(card_id, card_code, card_type_detail_id, card_state, name, password, money, real_money, num_in_card, address,
         pov_up, pov_down, memo, create_by, create_time, modify_by)
  VALUES (v_id, p_card_code, p_card_type_detail_id, p_card_state, p_name, p_password, p_money, p_REAL_MONEY, p_num_in_card, p_address,
         to_date(nullif(p_dateup, ''), 'yyyy-mm-dd'), to_date(nullif(p_datadown, ''), 'yyyy-mm-dd'), p_memo, p_create_by, sysdate, p_modify_by);
  INSERT INTO ka_business_log(business_log_id, card_id, money, memo, ip, create_by, create_time)
  VALUES (seq_ka_business_log.nextval, v_id, p_money, '1', p_ip, p_create_by, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
