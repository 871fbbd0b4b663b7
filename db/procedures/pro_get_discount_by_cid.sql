-- The discount of a client: that of its client class, 1 when it has none.
DELIMITER $$
CREATE OR REPLACE PROCEDURE pro_get_discount_by_cid(
  p_cid IN NUMBER,
  p_discount OUT NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  SELECT nvl(max(dt.discount), 1) INTO p_discount
    FROM kh_client k
    JOIN ka_client_class_disc d ON d.client_class_id = k.client_class_id
    JOIN ka_client_discount_type dt ON dt.client_discount_type_id = d.client_discount_type_id
   WHERE k.cid = p_cid;
  p_flag := '0';
END;
$$
DELIMITER ;
