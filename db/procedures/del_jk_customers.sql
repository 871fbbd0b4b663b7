-- Deletes a health-service customer; E0002 when missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jk_customers(p_cus_id IN NUMBER, p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jk_customers WHERE cus_id = p_cus_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
