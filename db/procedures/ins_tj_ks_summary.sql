-- Adds a row to tj_ks_summary.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_ks_summary(
  p_item_id IN NUMBER,
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_modify_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO tj_ks_summary(ks_summary_id, item_id, reg_id, create_by, modify_by, create_time, modify_time)
  VALUES (seq_tj_ks_summary.nextval, p_item_id, p_reg_id, p_create_by, p_modify_by, sysdate, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
