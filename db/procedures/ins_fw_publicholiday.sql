-- Adds a row to fw_publicholiday.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_publicholiday(
  p_holiday_name IN VARCHAR2,
  p_holiday_date IN VARCHAR2,
  p_HOLIDAY_CONDTION_PER IN VARCHAR2,
  p_HOLIDAY_BODY_PER IN VARCHAR2,
  p_HOLIDAY_CONDTION_GRP IN VARCHAR2,
  p_HOLIDAY_BODY_GRP IN VARCHAR2,
  p_HOLIDAY_UISET_LEVEL IN VARCHAR2,
  p_HOLIDAY_UISET_SEX IN VARCHAR2,
  p_HOLIDAY_UISET_GRP IN VARCHAR2,
  p_HOLIDAY_AGE1 IN VARCHAR2,
  p_HOLIDAY_AGE2 IN VARCHAR2,
  p_HOLIDAY_SENDTIME IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_newId OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_publicholiday(holiday_id, holiday_name, holiday_date, holiday_condtion_per, holiday_body_per, holiday_condtion_grp, holiday_body_grp, holiday_uiset_level, holiday_uiset_sex, holiday_uiset_grp, holiday_age1, holiday_age2, holiday_sendtime)
  VALUES (seq_fw_publicholiday.nextval, p_holiday_name, p_holiday_date, p_HOLIDAY_CONDTION_PER, p_HOLIDAY_BODY_PER, p_HOLIDAY_CONDTION_GRP, p_HOLIDAY_BODY_GRP, p_HOLIDAY_UISET_LEVEL, p_HOLIDAY_UISET_SEX, p_HOLIDAY_UISET_GRP, p_HOLIDAY_AGE1, p_HOLIDAY_AGE2, p_HOLIDAY_SENDTIME);
  p_newId := seq_fw_publicholiday.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
