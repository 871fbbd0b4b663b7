-- Changes a recorded consumption; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_g_wpxhqkmxb(
  p_g_wpxhqkmxb_id IN NUMBER,
  p_g_wp_id IN NUMBER,
  p_xhsl IN NUMBER,
  p_xhgz IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE g_wpxhqkmxb SET g_wp_id = p_g_wp_id, xhsl = p_xhsl, xhgz = p_xhgz, memo = p_memo
   WHERE g_wpxhqkmxb_id = p_g_wpxhqkmxb_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
