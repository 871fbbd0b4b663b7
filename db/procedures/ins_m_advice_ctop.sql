-- Copies the common advices whose ids are listed (comma-separated) into a doctor's own list, skipping those already copied; p_count is how many ids the list holds.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_m_advice_CtoP(
  p_work_id IN NUMBER,
  p_advice_id_string IN VARCHAR2,
  p_count IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  v_rest VARCHAR2(4000);
  v_id NUMBER(10);
  i NUMBER(10) := 0;
  k NUMBER(10);
BEGIN
  v_rest := p_advice_id_string || ',';
  WHILE i < p_count AND instr(v_rest, ',') > 0 LOOP
    k := instr(v_rest, ',');
    v_id := to_number(trim(substr(v_rest, 1, k - 1)));
    v_rest := substr(v_rest, k + 1);
    i := i + 1;
    INSERT INTO zj_m_advice_person(m_advice_id, common_m_advice_id, worker_id, advice_type_id, item_id, familiar_check_result, advicename, advice, memo, "key", use_state_id, create_by, create_time, place, pym)
    SELECT seq_zj_m_advice_person.nextval, a.m_advice_id, p_work_id, a.advice_type_id, a.item_id, a.familiar_check_result, a.advicename, a.advice, a.memo, a."key", a.use_state_id, p_work_id, sysdate, a.place, a.pym
      FROM zj_m_advice a
     WHERE a.m_advice_id = v_id
       AND NOT EXISTS (SELECT 1 FROM zj_m_advice_person p WHERE p.worker_id = p_work_id AND p.common_m_advice_id = a.m_advice_id);
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
