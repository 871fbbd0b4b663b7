-- Removes a hazard factor from a registration; E0002 when it is not recorded.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tj_zyb_wxys_result(
  p_reg_id IN NUMBER,
  p_whys_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM tj_zyb_wxys_result WHERE reg_id = p_reg_id AND whys_id = p_whys_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
