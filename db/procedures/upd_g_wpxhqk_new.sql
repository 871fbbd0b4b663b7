-- Sets the consumption state of a consumable's batch; E0002 when the batch has none.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_g_wpxhqk_new(
  p_g_wp_id IN NUMBER,
  p_wpsyckl IN NUMBER,
  p_ckl IN NUMBER,
  p_xhzl IN NUMBER,
  p_ckzsl IN NUMBER,
  p_SCPH IN VARCHAR2,
  p_YXQ IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE g_wpxhqkb SET wpsyckl = p_wpsyckl, ckl = p_ckl, xhzl = p_xhzl, ckzsl = p_ckzsl, yxq = p_YXQ
   WHERE g_wp_id = p_g_wp_id AND nvl(scph, ' ') = nvl(p_SCPH, ' ');
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
