-- Deletes a row of ka_client_discount_type; E0003 when it may not be deleted, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_ka_client_discount_type(
  p_client_discount_type_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ka_client_discount_type WHERE client_discount_type_id = p_client_discount_type_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM ka_client_discount_type WHERE client_discount_type_id = p_client_discount_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
