-- A client's e-mail address (contact type 3); null when there is none.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_email_by_cid(p_cid NUMBER) RETURN VARCHAR2
AS
  v VARCHAR2(4000);
BEGIN
  SELECT min(content) INTO v FROM kh_client_contact WHERE cid = p_cid AND contact_type_id = 3;
  RETURN v;
END;
$$
DELIMITER ;
