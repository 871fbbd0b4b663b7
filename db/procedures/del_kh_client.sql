-- Deletes a client with its information row; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_kh_client(
  p_cid IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM kh_client WHERE cid = p_cid;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  DELETE FROM kh_client_info WHERE cid = p_cid;
  p_flag := '0';
END;
$$
DELIMITER ;
