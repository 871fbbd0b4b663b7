-- Changes a row of fw_publicholiday; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_publicholiday(
  p_holiday_id IN NUMBER,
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
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_publicholiday SET holiday_name = p_holiday_name, holiday_date = p_holiday_date, holiday_condtion_per = p_HOLIDAY_CONDTION_PER, holiday_body_per = p_HOLIDAY_BODY_PER, holiday_condtion_grp = p_HOLIDAY_CONDTION_GRP, holiday_body_grp = p_HOLIDAY_BODY_GRP, holiday_uiset_level = p_HOLIDAY_UISET_LEVEL, holiday_uiset_sex = p_HOLIDAY_UISET_SEX, holiday_uiset_grp = p_HOLIDAY_UISET_GRP, holiday_age1 = p_HOLIDAY_AGE1, holiday_age2 = p_HOLIDAY_AGE2, holiday_sendtime = p_HOLIDAY_SENDTIME
   WHERE holiday_id = p_holiday_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
