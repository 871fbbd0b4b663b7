-- Changes a row of fw_creresult4000; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_creresult4000(
  p_srvcrerest4000_id IN NUMBER,
  p_CreRestType_Id IN NUMBER,
  p_resultbody IN VARCHAR2,
  p_barcode IN VARCHAR2,
  p_cid IN VARCHAR2,
  p_groupcode IN VARCHAR2,
  p_empcode IN VARCHAR2,
  p_printnums IN NUMBER,
  p_isuse IN NUMBER,
  p_isdispose IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_creresult4000 SET creresttype_id = p_CreRestType_Id, resultbody = p_resultbody, barcode = p_barcode, cid = p_cid, groupcode = p_groupcode, empcode = p_empcode, printnums = p_printnums, isuse = p_isuse, isdispose = p_isdispose
   WHERE srvcrerest4000_id = p_srvcrerest4000_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
