-- Sets a client's mobile number; E0002 when the client is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE InsertOrUpdateMobile(
  p_cid IN NUMBER,
  p_mobile IN VARCHAR2,
  p_create_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE kh_client SET mobile_code = p_mobile WHERE cid = p_cid;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
