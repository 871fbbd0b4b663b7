-- A client's fixed-line telephone: its contact of the type named '固话'.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_guhua_by_cid(p_cid NUMBER) RETURN VARCHAR2
AS
  r VARCHAR2(4000);
BEGIN
  SELECT max(c.content) INTO r FROM kh_client_contact c JOIN tt_contact_type t ON t.contact_type_id = c.contact_type_id
   WHERE c.cid = p_cid AND t.contact_type_name = '固话';
  RETURN r;
END;
$$
DELIMITER ;
