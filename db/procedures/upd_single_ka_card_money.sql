-- Tops up ('2'), charges ('3') or clears ('4') a member card and logs it; E0002 when the card is missing,
-- E0801 when a charge is more than the balance.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_single_ka_card_money(
  p_card_code IN VARCHAR2,
  p_money IN NUMBER,
  p_create_by IN NUMBER,
  p_ip IN VARCHAR2,
  p_type IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  v_id NUMBER(10);
  v_left NUMBER(12,2);
  v_change NUMBER(12,2);
BEGIN
  SELECT max(card_id) INTO v_id FROM ka_card WHERE card_code = p_card_code;
  IF v_id IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  SELECT nvl(sum(money), 0) INTO v_left FROM ka_business_log WHERE card_id = v_id;
  IF p_type = '3' AND p_money > v_left THEN
    p_flag := 'E0801';
    RETURN;
  END IF;
  v_change := CASE p_type WHEN '2' THEN p_money WHEN '3' THEN -p_money ELSE -v_left END;
  INSERT INTO ka_business_log(business_log_id, card_id, money, memo, ip, create_by, create_time)
  VALUES (seq_ka_business_log.nextval, v_id, v_change, p_type, p_ip, p_create_by, sysdate);
  UPDATE ka_card SET money = v_left + v_change, modify_by = p_create_by, modify_time = sysdate WHERE card_id = v_id;
  p_flag := '0';
END;
$$
DELIMITER ;
