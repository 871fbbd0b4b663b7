-- A client's mobile number (contact type 1); null when there is none.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_phone_by_cid(p_cid NUMBER) RETURN VARCHAR2
AS
  v VARCHAR2(4000);
BEGIN
  SELECT min(content) INTO v FROM kh_client_contact WHERE cid = p_cid AND contact_type_id = 1;
  RETURN v;
END;
$$
DELIMITER ;
