-- Adds a result to fw_creresult4000, not yet disposed (isdispose 0).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_creresult4000(
  p_CreRestType_Id IN NUMBER,
  p_resultbody IN VARCHAR2,
  p_barcode IN VARCHAR2,
  p_cid IN VARCHAR2,
  p_groupcode IN VARCHAR2,
  p_empcode IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_creresult4000(srvcrerest4000_id, creresttype_id, resultbody, barcode, cid, groupcode, empcode, create_time, isdispose)
  VALUES (seq_fw_creresult4000.nextval, p_CreRestType_Id, p_resultbody, p_barcode, p_cid, p_groupcode, p_empcode, sysdate, 0);
  p_flag := '0';
END;
$$
DELIMITER ;
