-- A client's e-mail address: its contact of the type named '邮箱'.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_email_by_cid(p_cid NUMBER) RETURN VARCHAR2
AS
  r VARCHAR2(4000);
BEGIN
  SELECT max(c.content) INTO r FROM kh_client_contact c JOIN tt_contact_type t ON t.contact_type_id = c.contact_type_id
   WHERE c.cid = p_cid AND t.contact_type_name = '邮箱';
  RETURN r;
END;
$$
DELIMITER ;
