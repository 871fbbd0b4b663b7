-- Puts the items of combo p_com_id on a registration's check items, not yet checked nor paid, with the combo in place:
-- of item type 2 (added) when the combo was added to the registration ('+'), else 1 (its package's);
-- an item already on the registration is left as it is.
DELIMITER $$
CREATE OR REPLACE PROCEDURE tj_check_item_add(
  p_reg_id IN NUMBER,
  p_com_id IN NUMBER,
  p_create_by IN NUMBER)
AS
BEGIN
  INSERT INTO tj_check_item(check_item_id, reg_id, item_id, place, item_type_id, is_pay, is_checked, is_giveup, use_state_id, create_by, create_time)
  SELECT seq_tj_check_item.nextval, p_reg_id, d.item_id, p_com_id,
         CASE WHEN EXISTS (SELECT 1 FROM tj_person_meal m WHERE m.reg_id = p_reg_id AND m.com_id = p_com_id AND m.memo = '+') THEN 2 ELSE 1 END,
         0, 0, 0, 1, p_create_by, sysdate
    FROM tc_com_detail d
   WHERE d.com_id = p_com_id
     AND NOT EXISTS (SELECT 1 FROM tj_check_item c WHERE c.reg_id = p_reg_id AND c.item_id = d.item_id);
END;
$$
DELIMITER ;
