-- Adds a login rule (workstation group and time interval) under a new group id.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_wk_login_rule(p_wks_group_id IN NUMBER, p_time_interval_id IN NUMBER, p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO jb_wk_login_rule(group_id, wks_group_id, time_interval_id) VALUES (seq_jb_wk_login_rule.nextval, p_wks_group_id, p_time_interval_id);
  p_flag := '0';
END;
$$
DELIMITER ;
