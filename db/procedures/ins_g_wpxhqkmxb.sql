-- Records a consumption of a consumable, dated now.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_g_wpxhqkmxb(
  p_g_wp_id IN NUMBER,
  p_xhsl IN NUMBER,
  p_xhgz IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO g_wpxhqkmxb(g_wpxhqkmxb_id, g_wp_id, xhsl, xhgz, memo, xhsj)
  VALUES (seq_g_wpxhqkmxb.nextval, p_g_wp_id, p_xhsl, p_xhgz, p_memo, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
