-- Adds a check-up arrangement (a time span) and gives back its id.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_arrange(
  p_USE_STATE_ID IN NUMBER,
  p_CREATE_BY IN NUMBER,
  p_STATE_TIME IN DATE,
  p_END_TIME IN DATE,
  p_MEMO IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_TJ_ARRANGE_ID OUT NUMBER)
AS
BEGIN
  SELECT seq_tj_arrange.nextval INTO p_TJ_ARRANGE_ID FROM dual;
  INSERT INTO tj_arrange(arrange_id, use_state_id, create_by, state_time, end_time, memo, place)
  VALUES (p_TJ_ARRANGE_ID, p_USE_STATE_ID, p_CREATE_BY, p_STATE_TIME, p_END_TIME, p_MEMO, p_TJ_ARRANGE_ID);
  p_flag := '0';
END;
$$
DELIMITER ;
