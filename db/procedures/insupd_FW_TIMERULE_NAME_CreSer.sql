-- Saves a service body's creation-time rule (body -> fw_pertosrvbody -> fw_percretimerule_name): changes the
-- linked rule, or adds one to the body's per-person creation rule; E0002 when the body has no creation rule.
DELIMITER $$
CREATE OR REPLACE PROCEDURE insupd_FW_TIMERULE_NAME_CreSer(
  p_serBody_Id IN NUMBER,
  p_timetype_id IN NUMBER,
  p_timerule_name IN VARCHAR2,
  p_startdate IN DATE,
  p_enddate IN DATE,
  p_isbelate IN NUMBER,
  p_belatedays IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  v_id NUMBER(10);
  v_rule NUMBER(10);
BEGIN
  SELECT max(p.percrerule_id) INTO v_rule FROM fw_pertosrvbody p WHERE p.body_id = p_serBody_Id;
  IF v_rule IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  SELECT max(r.timerule_name_id) INTO v_id FROM fw_percretimerule_name c JOIN fw_timerule_name r ON r.timerule_name_id = c.timerule_nameid
   WHERE c.percrerule_id = v_rule AND r.timetype_id = p_timetype_id;
  IF v_id IS NULL THEN
    v_id := seq_fw_timerule_name.nextval;
    INSERT INTO fw_timerule_name(timerule_name_id, timetype_id, timerule_name, startdate, enddate, isbelate, belatedays)
    VALUES (v_id, p_timetype_id, p_timerule_name, p_startdate, p_enddate, p_isbelate, p_belatedays);
    INSERT INTO fw_percretimerule_name(cretime_name_id, percrerule_id, timerule_nameid) VALUES (seq_fw_percretimerule_name.nextval, v_rule, v_id);
  ELSE
    UPDATE fw_timerule_name SET timerule_name = p_timerule_name, startdate = p_startdate, enddate = p_enddate, isbelate = p_isbelate, belatedays = p_belatedays
     WHERE timerule_name_id = v_id;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
