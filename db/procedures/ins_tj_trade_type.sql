-- Adds a check-up trade type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_trade_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_trade_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_trade_type WHERE trade_type_name = p_trade_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tj_trade_type(trade_type_id, create_by, use_state_id, trade_type_name, memo, "key", can_del, is_show, is_defalt_show, place, pym, create_time)
  VALUES (seq_tj_trade_type.nextval, p_create_by, p_use_state_id, p_trade_type_name, p_memo, p_key, p_can_del, p_is_show, p_is_defalt_show, seq_tj_trade_type.currval, f_pym(p_trade_type_name), sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
