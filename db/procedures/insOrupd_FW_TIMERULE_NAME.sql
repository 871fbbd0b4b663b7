-- Saves a service body's send-time rule (linked through fw_bodytotimerule): changes the linked rule, or adds one and links it.
DELIMITER $$
CREATE OR REPLACE PROCEDURE insOrupd_FW_TIMERULE_NAME(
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
BEGIN
  SELECT max(r.timerule_name_id) INTO v_id FROM fw_bodytotimerule b JOIN fw_timerule_name r ON r.timerule_name_id = b.timerule_name_id
   WHERE b.body_id = p_serBody_Id AND r.timetype_id = p_timetype_id;
  IF v_id IS NULL THEN
    v_id := seq_fw_timerule_name.nextval;
    INSERT INTO fw_timerule_name(timerule_name_id, timetype_id, timerule_name, startdate, enddate, isbelate, belatedays)
    VALUES (v_id, p_timetype_id, p_timerule_name, p_startdate, p_enddate, p_isbelate, p_belatedays);
    INSERT INTO fw_bodytotimerule(srvcretotimerule_id, timerule_name_id, body_id) VALUES (seq_fw_bodytotimerule.nextval, v_id, p_serBody_Id);
  ELSE
    UPDATE fw_timerule_name SET timerule_name = p_timerule_name, startdate = p_startdate, enddate = p_enddate, isbelate = p_isbelate, belatedays = p_belatedays
     WHERE timerule_name_id = v_id;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
