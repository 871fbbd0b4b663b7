-- Deletes a member card type; E0003 while cards of it exist, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_ka_card_type_detail(
  p_card_type_detail_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ka_card WHERE card_type_detail_id = p_card_type_detail_id;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM ka_card_type_detail WHERE card_type_detail_id = p_card_type_detail_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
