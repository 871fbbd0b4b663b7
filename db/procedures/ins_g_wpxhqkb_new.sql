-- Opens the consumption state of a consumable's batch; E0001 when the batch has one.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_g_wpxhqkb_new(
  p_g_wp_id IN NUMBER,
  p_wpsyckl IN NUMBER,
  p_ckl IN NUMBER,
  p_xhzl IN NUMBER,
  p_ckzsl IN NUMBER,
  p_SCPH IN VARCHAR2,
  p_YXQ IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_wpxhqkb WHERE g_wp_id = p_g_wp_id AND nvl(scph, ' ') = nvl(p_SCPH, ' ');
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO g_wpxhqkb(g_wpxhqkb_id, g_wp_id, wpsyckl, ckl, xhzl, ckzsl, SCPH, YXQ)
  VALUES (seq_g_wpxhqkb.nextval, p_g_wp_id, p_wpsyckl, p_ckl, p_xhzl, p_ckzsl, p_SCPH, p_YXQ);
  p_flag := '0';
END;
$$
DELIMITER ;
