-- The item id of the hepatitis virus marker check (肝炎病毒标志物检测), found by name.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetGanYanJianCeKsNameID RETURN NUMBER
AS
  v_id NUMBER(10);
BEGIN
  SELECT min(item_id) INTO v_id FROM xm_item WHERE item_name = '肝炎病毒标志物检测';
  RETURN v_id;
END;
$$
DELIMITER ;
