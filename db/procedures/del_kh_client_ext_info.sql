-- Deletes a row of kh_client_ext_info, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_kh_client_ext_info(
  p_client_ext_info_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM kh_client_ext_info WHERE client_ext_info_id = p_client_ext_info_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
