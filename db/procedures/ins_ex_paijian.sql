-- Adds a group's check-up schedule and returns its id.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_ex_paijian(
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
  p_create_by_id IN NUMBER,
  p_flag OUT VARCHAR2,
  p_newId OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO ex_paijian(pj_id, start_date, end_date, total, group_name, not_include1, not_include2, not_include3, not_include4, not_include5, not_include6, not_include7, not_include8, not_include9, not_include10, memo, create_by_id, create_time)
  VALUES (seq_ex_paijian.nextval, p_start_date, p_end_date, p_total, p_group_name, p_not_include1, p_not_include2, p_not_include3, p_not_include4, p_not_include5, p_not_include6, p_not_include7, p_not_include8, p_not_include9, p_not_include10, p_memo, p_create_by_id, sysdate);
  p_newId := seq_ex_paijian.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
