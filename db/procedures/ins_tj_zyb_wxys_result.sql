-- Records a hazard factor a registration is exposed to; E0001 when it is recorded already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_zyb_wxys_result(
  p_reg_id IN NUMBER,
  p_whys_id IN NUMBER,
  p_whys_name IN VARCHAR2,
  p_whystype_name IN VARCHAR2,
  p_group_id IN NUMBER,
  p_creat_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_zyb_wxys_result WHERE reg_id = p_reg_id AND whys_id = p_whys_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tj_zyb_wxys_result(zyb_wxyy_result_id, reg_id, check_date, whys_id, whys_name, whystype_name, group_id, creat_by)
  VALUES (seq_tj_zyb_wxys_result.nextval, p_reg_id, sysdate, p_whys_id, p_whys_name, p_whystype_name, p_group_id, p_creat_by);
  p_flag := '0';
END;
$$
DELIMITER ;
