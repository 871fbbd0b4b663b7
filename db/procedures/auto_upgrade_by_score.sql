-- Moves a client's member cards (the cards its registrations name) to the card type its score has
-- reached: the type upgraded by score whose score_down..score_up holds the client's score. E0002 when
-- the client is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE auto_upgrade_by_score(
  p_cid IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_score NUMBER(10);
  v_type NUMBER(10);
BEGIN
  SELECT count(*), max(score) INTO n, v_score FROM kh_client_info WHERE cid = p_cid;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  SELECT max(card_type_detail_id) INTO v_type FROM ka_card_type_detail
   WHERE is_upgrade_by_score = 1 AND nvl(v_score, 0) BETWEEN score_down AND score_up;
  IF v_type IS NOT NULL THEN
    UPDATE ka_card SET card_type_detail_id = v_type, modify_time = sysdate
     WHERE card_code IN (SELECT card_code FROM tj_regist WHERE cid = p_cid);
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
