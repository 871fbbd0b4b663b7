-- Hands a client's first main check (初审) to a doctor: marks the confirm row split, adding it when missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE TJ_FINISH_CONFIRM_split(
  p_REG_ID IN NUMBER,
  p_CREATE_BY IN NUMBER,
  p_split_by IN NUMBER,
  p_split_to IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_finish_confirm SET is_splited = 1, split_by = p_split_by, split_to = p_split_to, split_date = sysdate
   WHERE reg_id = p_REG_ID;
  IF SQL%ROWCOUNT = 0 THEN
    INSERT INTO tj_finish_confirm(tj_finish_confirm_id, reg_id, create_by, create_time, is_splited, split_by, split_to, split_date, is_extract)
    VALUES (seq_tj_finish_confirm.nextval, p_REG_ID, p_CREATE_BY, sysdate, 1, p_split_by, p_split_to, sysdate, 0);
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
