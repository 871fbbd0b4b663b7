-- Adds a row to tj_ks_summary_hst.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_ks_summary_hst(
  p_create_by IN NUMBER,
  p_item_id IN NUMBER,
  p_reg_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO tj_ks_summary_hst(ks_summary_hst_id, create_by, item_id, reg_id, create_time)
  VALUES (seq_tj_ks_summary_hst.nextval, p_create_by, p_item_id, p_reg_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
