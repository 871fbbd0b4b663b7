-- The discount of a group (p_cid holds the group id): that of its client class, 1 when it has none.
DELIMITER $$
CREATE OR REPLACE PROCEDURE pro_Get_Discount_by_TT_G_id(
  p_cid IN NUMBER,
  p_discount OUT NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  SELECT nvl(max(dt.discount), 1) INTO p_discount
    FROM tt_groups g
    JOIN ka_client_class_disc d ON d.client_class_id = g.client_class_id
    JOIN ka_client_discount_type dt ON dt.client_discount_type_id = d.client_discount_type_id
   WHERE g.group_id = p_cid;
  p_flag := '0';
END;
$$
DELIMITER ;
