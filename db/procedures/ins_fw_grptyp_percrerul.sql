-- Adds a row to fw_grptyp_percrerul.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_grptyp_percrerul(
  p_percrerule_id IN NUMBER,
  p_grouptype_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_grptyp_percrerul(gtype_pcrule_id, percrerule_id, grouptype_id)
  VALUES (seq_fw_grptyp_percrerul.nextval, p_percrerule_id, p_grouptype_id);
  p_flag := '0';
END;
$$
DELIMITER ;
