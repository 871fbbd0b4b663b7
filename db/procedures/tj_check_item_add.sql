-- Puts the items of combo p_com_id on a registration's check items, not yet checked, with the combo in place;
-- an item already on the registration is left as it is.
DELIMITER $$
CREATE OR REPLACE PROCEDURE tj_check_item_add(
  p_reg_id IN NUMBER,
  p_com_id IN NUMBER,
  p_create_by IN NUMBER)
AS
BEGIN
  INSERT INTO tj_check_item(check_item_id, reg_id, item_id, place, is_checked, is_giveup, use_state_id, create_by, create_time)
  SELECT seq_tj_check_item.nextval, p_reg_id, d.item_id, p_com_id, 0, 0, 1, p_create_by, sysdate
    FROM tc_com_detail d
   WHERE d.com_id = p_com_id
     AND NOT EXISTS (SELECT 1 FROM tj_check_item c WHERE c.reg_id = p_reg_id AND c.item_id = d.item_id);
END;
$$
DELIMITER ;
