-- A client's mobile number.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_mobile_by_cid(p_cid NUMBER) RETURN VARCHAR2
AS
  r VARCHAR2(200);
BEGIN
  SELECT max(mobile_code) INTO r FROM kh_client WHERE cid = p_cid;
  RETURN r;
END;
$$
DELIMITER ;
