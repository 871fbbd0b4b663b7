-- Adds an imported line to a department summary; E0002 when the summary is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE imp_ins_ks_sumary_detail(
  p_create_by IN NUMBER,
  p_ks_summary_id IN NUMBER,
  p_sum_content IN VARCHAR2,
  p_is_abnormity IN NUMBER,
  p_memo IN VARCHAR2,
  p_ks_summary_hst_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_ks_summary WHERE ks_summary_id = p_ks_summary_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO tj_ks_sumary_detail(ks_sumary_detail_id, create_by, ks_summary_id, sum_content, is_abnormity, memo, ks_summary_hst_id, create_time)
  VALUES (seq_tj_ks_sumary_detail.nextval, p_create_by, p_ks_summary_id, p_sum_content, p_is_abnormity, p_memo, p_ks_summary_hst_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
