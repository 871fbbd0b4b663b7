-- Adds an item to a joined main-check rule; E0002 when the rule is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_zj_m_adviceAndJoinDetail(
  p_joinmaincheck_id IN NUMBER,
  p_itemid IN NUMBER,
  p_itemname IN VARCHAR2,
  p_ksid IN NUMBER,
  p_ksname IN VARCHAR2,
  p_item_state IN VARCHAR2,
  p_item_statecn IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM zj_joinmaincheck WHERE joinmaincheck_id = p_joinmaincheck_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO zj_joinmaincheck_detail(joinmaincheck_detail_id, joinmaincheck_id, item_id, item_name, ksid, ksname, item_state, item_statecn)
  VALUES (seq_zj_joinmaincheck_detail.nextval, p_joinmaincheck_id, p_itemid, p_itemname, p_ksid, p_ksname, p_item_state, p_item_statecn);
  p_flag := '0';
END;
$$
DELIMITER ;
