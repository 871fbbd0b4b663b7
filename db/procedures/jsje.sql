-- A payment's amount signed by its pay type: the refund types (pay_type_id 2 and 4) count negative.
DELIMITER $$
CREATE OR REPLACE FUNCTION jsje(p_pay_type_name VARCHAR2, p_pay_money NUMBER) RETURN NUMBER
AS
  v_id NUMBER(10);
BEGIN
  SELECT max(pay_type_id) INTO v_id FROM sf_pay_type WHERE pay_type_name = p_pay_type_name;
  IF v_id IN (2, 4) THEN
    RETURN -p_pay_money;
  END IF;
  RETURN p_pay_money;
END;
$$
DELIMITER ;
