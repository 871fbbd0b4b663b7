-- Adds a row to tt_gr_manager.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_gr_manager(
  p_create_by IN NUMBER,
  p_cid IN NUMBER,
  p_memo IN VARCHAR2,
  p_use_state_id IN NUMBER,
  p_group_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO tt_gr_manager(gr_manager_id, create_by, cid, memo, use_state_id, group_id, create_time, place)
  VALUES (seq_tt_gr_manager.nextval, p_create_by, p_cid, p_memo, p_use_state_id, p_group_id, sysdate, seq_tt_gr_manager.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
