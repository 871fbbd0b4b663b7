-- Adds (p_joinmaincheck_id 0) or changes a joined main-check rule with its advice; returns its id in p_mainId;
-- E0001 when another rule has the name, E0002 when the rule to change is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE insOrUpdate_zj_m_adviceAndJoin(
  p_joinmaincheck_id IN NUMBER,
  p_joinmaincheck_name IN VARCHAR2,
  p_JOIN_MODE IN NUMBER,
  p_SINGLEITEMID IN NUMBER,
  p_advice_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_item_id IN NUMBER,
  p_familiar_check_result IN VARCHAR2,
  p_advicename IN VARCHAR2,
  p_advice IN VARCHAR2,
  p_SINGLEITEMNAME IN VARCHAR2,
  p_KSNAME IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_mainId OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM zj_joinmaincheck WHERE joinmaincheck_name = p_joinmaincheck_name AND joinmaincheck_id <> nvl(p_joinmaincheck_id, 0);
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  IF nvl(p_joinmaincheck_id, 0) = 0 THEN
    INSERT INTO zj_joinmaincheck(joinmaincheck_id, joinmaincheck_name, join_mode, singleitemid, singleitemname, ksid, ksname, check_result,
                                 advice_type_id, advicename, advice, memo, "key", use_state_id, create_by, create_time)
    VALUES (seq_zj_joinmaincheck.nextval, p_joinmaincheck_name, p_JOIN_MODE, p_SINGLEITEMID, p_SINGLEITEMNAME, p_item_id, p_KSNAME, p_familiar_check_result,
            p_advice_type_id, p_advicename, p_advice, p_memo, p_key, p_use_state_id, p_create_by, sysdate);
    p_mainId := seq_zj_joinmaincheck.currval;
  ELSE
    UPDATE zj_joinmaincheck SET joinmaincheck_name = p_joinmaincheck_name, join_mode = p_JOIN_MODE, singleitemid = p_SINGLEITEMID,
           singleitemname = p_SINGLEITEMNAME, ksid = p_item_id, ksname = p_KSNAME, check_result = p_familiar_check_result,
           advice_type_id = p_advice_type_id, advicename = p_advicename, advice = p_advice, memo = p_memo, "key" = p_key, use_state_id = p_use_state_id
     WHERE joinmaincheck_id = p_joinmaincheck_id;
    IF SQL%ROWCOUNT = 0 THEN
      p_flag := 'E0002';
      RETURN;
    END IF;
    p_mainId := p_joinmaincheck_id;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
