-- Marks a handed-out main check as taken up by its doctor; E0002 when the client has no confirm row.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_SplitExtractInfo(
  p_REG_ID IN NUMBER,
  p_CREATE_BY IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_finish_confirm SET is_extract = 1, extract_by = p_CREATE_BY, extract_date = sysdate
   WHERE reg_id = p_REG_ID;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
