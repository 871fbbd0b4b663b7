-- Stores the two signatures of a laboratory receipt and gives back its id.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_cx_lis_blood_record_main(
  p_sign1 IN BLOB,
  p_sign2 IN BLOB,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_Newid OUT NUMBER)
AS
BEGIN
  SELECT seq_cx_lis_blood_record_main.nextval INTO p_Newid FROM dual;
  INSERT INTO cx_lis_blood_record_main(blood_record_main_id, sign1, sign2, create_by, memo, create_time)
  VALUES (p_Newid, p_sign1, p_sign2, p_create_by, p_memo, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
