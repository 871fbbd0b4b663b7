-- Moves a registration into a group's batch: its batch link and its client's group change, and p_logInfo is
-- logged. E0002 when the registration or the batch of that group is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_GroupAndBatch_Info(
  p_reg_id IN NUMBER,
  p_group_id IN NUMBER,
  p_group_name IN VARCHAR2,
  p_batch_id IN NUMBER,
  p_batch_name IN VARCHAR2,
  p_batch_memo IN VARCHAR2,
  p_modify_by IN NUMBER,
  p_logInfo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  v_cid NUMBER(10);
  n NUMBER(10);
BEGIN
  SELECT max(cid) INTO v_cid FROM tj_regist WHERE reg_id = p_reg_id;
  SELECT count(*) INTO n FROM tt_gr_batch WHERE gr_batch_id = p_batch_id AND group_id = p_group_id;
  IF v_cid IS NULL OR n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  DELETE FROM tt_gr_batchl_reg WHERE reg_id = p_reg_id;
  INSERT INTO tt_gr_batchl_reg(gr_batch_id, reg_id, modify_by) VALUES (p_batch_id, p_reg_id, p_modify_by);
  UPDATE kh_client_info SET group_id = p_group_id WHERE cid = v_cid;
  UPDATE tj_regist SET modify_by = p_modify_by, modify_time = sysdate WHERE reg_id = p_reg_id;
  INSERT INTO jb_log(log_id, worker_id, content_before_operate, create_time) VALUES (seq_jb_log.nextval, p_modify_by, p_logInfo, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
