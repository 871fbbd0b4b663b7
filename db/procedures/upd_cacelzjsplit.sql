-- Takes back the hand-out of a client's main check; E0002 when it was not handed out.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_CacelZJSplit(
  p_REG_ID IN NUMBER,
  p_CREATE_BY IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_finish_confirm SET is_splited = 0, split_by = NULL, split_to = NULL, split_date = NULL
   WHERE reg_id = p_REG_ID AND is_splited = 1;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
