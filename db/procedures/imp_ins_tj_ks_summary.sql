-- Adds a department summary of an imported check-up, its doctor (p_create_by) also as the summary's doctor (modify_by, which the report reads);
-- returns its id in p_flag (the import adds the summary's lines under it).
DELIMITER $$
CREATE OR REPLACE PROCEDURE imp_ins_tj_ks_summary(
  p_item_id IN NUMBER,
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO tj_ks_summary(ks_summary_id, item_id, reg_id, create_by, modify_by, create_time, modify_time)
  VALUES (seq_tj_ks_summary.nextval, p_item_id, p_reg_id, p_create_by, p_create_by, sysdate, sysdate);
  p_flag := seq_tj_ks_summary.currval;
END;
$$
DELIMITER ;
