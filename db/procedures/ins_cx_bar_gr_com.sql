-- Adds a row to cx_bar_gr_com.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_cx_bar_gr_com(
  p_bar_gr_id IN NUMBER,
  p_com_id IN NUMBER,
  p_create_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_cx_bar_gr_com.nextval;
  INSERT INTO cx_bar_gr_com(bar_gr_com_id, bar_gr_id, com_id, create_by, place, create_time)
  VALUES (v_id, p_bar_gr_id, p_com_id, p_create_by, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
