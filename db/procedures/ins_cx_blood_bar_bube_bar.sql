-- Adds a row to cx_blood_bar_bube_bar.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_cx_blood_bar_bube_bar(
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_blood_bar IN VARCHAR2,
  p_bube_bar IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_cx_blood_bar_bube_bar.nextval;
  INSERT INTO cx_blood_bar_bube_bar(blood_bar_bube_bar_id, reg_id, create_by, blood_bar, bube_bar, place, create_time)
  VALUES (v_id, p_reg_id, p_create_by, p_blood_bar, p_bube_bar, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
