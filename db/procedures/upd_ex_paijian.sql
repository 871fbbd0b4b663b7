-- Changes a group's check-up schedule; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ex_paijian(
  p_pj_id IN NUMBER,
  p_start_date IN DATE,
  p_end_date IN DATE,
  p_total IN NUMBER,
  p_group_name IN VARCHAR2,
  p_not_include1 IN DATE,
  p_not_include2 IN DATE,
  p_not_include3 IN DATE,
  p_not_include4 IN DATE,
  p_not_include5 IN DATE,
  p_not_include6 IN DATE,
  p_not_include7 IN DATE,
  p_not_include8 IN DATE,
  p_not_include9 IN DATE,
  p_not_include10 IN DATE,
  p_memo IN VARCHAR2,
  p_modify_by_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE ex_paijian SET start_date = p_start_date, end_date = p_end_date, total = p_total, group_name = p_group_name, not_include1 = p_not_include1, not_include2 = p_not_include2, not_include3 = p_not_include3, not_include4 = p_not_include4, not_include5 = p_not_include5, not_include6 = p_not_include6, not_include7 = p_not_include7, not_include8 = p_not_include8, not_include9 = p_not_include9, not_include10 = p_not_include10, memo = p_memo, modify_by_id = p_modify_by_id, modify_time = sysdate
   WHERE pj_id = p_pj_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
