-- Adds a row to fw_srvcrerst_html.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_srvcrerst_html(
  p_creresttype_id IN NUMBER,
  p_rstbody IN VARCHAR2,
  p_barcode IN VARCHAR2,
  p_cid IN VARCHAR2,
  p_groupcode IN VARCHAR2,
  p_empcode IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_srvcrerst_html(crersthtml_id, creresttype_id, rstbody, barcode, cid, groupcode, empcode, create_time, printnums, isdel, isdispose)
  VALUES (seq_fw_srvcrerst_html.nextval, p_creresttype_id, p_rstbody, p_barcode, p_cid, p_groupcode, p_empcode, sysdate, 0, 0, 0);
  p_flag := '0';
END;
$$
DELIMITER ;
