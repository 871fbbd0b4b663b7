-- Deletes rows of tc_com_detail, E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tc_com_detail(
  p_com_detail_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM tc_com_detail WHERE com_detail_id = p_com_detail_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
