-- Adds one day of a group's check-up schedule; the day comes as the client's short date (y/m/d).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_ex_paijian_detail(
  p_pj_id IN NUMBER,
  p_day IN VARCHAR2,
  p_group_name IN VARCHAR2,
  p_num IN NUMBER,
  p_memo IN VARCHAR2,
  p_create_by_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO ex_paijian_detail(pj_detail_id, pj_id, day, group_name, num, memo, create_by_id, create_time)
  VALUES (seq_ex_paijian_detail.nextval, p_pj_id, to_date(replace(p_day, '/', '-'), 'yyyy-mm-dd'), p_group_name, p_num, p_memo, p_create_by_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
