-- Queueing of examinees through the departments. An examinee's combinations that departments handle
-- (w_department_power) are listed in w_dispose_exam_com; the examinee waits in one ordinary department
-- at a time (w_dispose_num_lst) and in every special department at once (w_special_dispose_num_lst).
-- Status: 0 waiting, 3 called in, 4 being examined. Negative p_flag values are failures.
DELIMITER $$
CREATE OR REPLACE PACKAGE w_dispose AS
  PROCEDURE wp_start_queue(p_reg_id IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE wp_Finish_Dispose_RegID_DepaID(p_reg_id IN NUMBER, p_depa_id IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE wp_suspend_all_by_reg_id(p_reg_id IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE wp_init_today_data(p_worker_id IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE wp_ReCreateDisposeExamCom(p_reg_id IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER);
  PROCEDURE wp_re_queue3(p_dispose_id IN NUMBER, p_target_depa_id IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER);
  FUNCTION get_prep_depa_count(p_dispose_id NUMBER, p_depa_id NUMBER) RETURN NUMBER;
END;
$$
CREATE OR REPLACE PACKAGE BODY w_dispose AS
  -- The next ordinary department: one not full (max_wait_num) with unfinished, unpaused combinations
  -- whose prerequisite departments are done; the most urgent level first, then the shortest queue.
  FUNCTION next_depa(p_reg_id NUMBER) RETURN NUMBER AS
  BEGIN
    FOR r IN (SELECT e.depa_id FROM w_dispose_exam_com e JOIN jb_department_lst d ON d.depa_id = e.depa_id
               WHERE e.reg_id = p_reg_id AND e.is_finished = 0 AND nvl(d.is_special, 0) = 0
                 AND (nvl(d.max_wait_num, 0) = 0 OR (SELECT count(*) FROM w_dispose_num_lst w WHERE w.depa_id = e.depa_id) < d.max_wait_num)
                 AND EXISTS (SELECT 1 FROM wv_not_check_com m WHERE m.reg_id = e.reg_id AND m.com_id = e.com_id)
                 AND NOT EXISTS (SELECT 1 FROM w_depa_prerequisite p JOIN w_dispose_exam_com x ON x.depa_id = p.prep_depa_id
                                  WHERE p.depa_id = e.depa_id AND x.reg_id = p_reg_id AND x.is_finished = 0)
               GROUP BY e.depa_id
               ORDER BY min(e.level_num), (SELECT count(*) FROM w_dispose_num_lst w WHERE w.depa_id = e.depa_id), e.depa_id)
    LOOP
      RETURN r.depa_id;
    END LOOP;
    RETURN NULL;
  END;

  FUNCTION next_num(p_depa_id NUMBER) RETURN NUMBER AS
    v NUMBER(10);
  BEGIN
    SELECT nvl(max(dispose_num), 0) + 1 INTO v FROM w_dispose_num_lst WHERE depa_id = p_depa_id;
    RETURN v;
  END;

  -- Puts the examinee in the queue of every special department with unfinished combinations.
  FUNCTION join_special(p_reg_id NUMBER, p_worker_id NUMBER) RETURN NUMBER AS
    v_num NUMBER(10);
    n NUMBER(10) := 0;
  BEGIN
    FOR r IN (SELECT DISTINCT e.depa_id FROM w_dispose_exam_com e JOIN jb_department_lst d ON d.depa_id = e.depa_id
               WHERE e.reg_id = p_reg_id AND e.is_finished = 0 AND nvl(d.is_special, 0) > 0
                 AND NOT EXISTS (SELECT 1 FROM w_special_dispose_num_lst s WHERE s.reg_id = p_reg_id AND s.depa_id = e.depa_id))
    LOOP
      SELECT nvl(max(dispose_num), 0) + 1 INTO v_num FROM w_special_dispose_num_lst WHERE depa_id = r.depa_id;
      INSERT INTO w_special_dispose_num_lst(dispose_id, reg_id, depa_id, dispose_num, status, start_wait_time, worker_id)
      VALUES (seq_w_special_dispose_num_lst.nextval, p_reg_id, r.depa_id, v_num, 0, sysdate, p_worker_id);
      n := n + 1;
    END LOOP;
    RETURN n;
  END;

  -- -1 no such registration, -2 already queueing, -3 no combinations listed (rebuild them),
  -- -11002 no department can take the examinee.
  PROCEDURE wp_start_queue(p_reg_id IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
    n NUMBER(10);
    v_depa NUMBER(10);
  BEGIN
    SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_reg_id;
    IF n = 0 THEN p_flag := -1; RETURN; END IF;
    SELECT count(*) INTO n FROM w_dispose_num_lst WHERE reg_id = p_reg_id;
    IF n > 0 THEN p_flag := -2; RETURN; END IF;
    SELECT count(*) INTO n FROM w_dispose_exam_com WHERE reg_id = p_reg_id AND is_finished = 0;
    IF n = 0 THEN p_flag := -3; RETURN; END IF;
    n := join_special(p_reg_id, p_worker_id);
    v_depa := next_depa(p_reg_id);
    IF v_depa IS NULL THEN
      p_flag := CASE WHEN n > 0 THEN 0 ELSE -11002 END;
      RETURN;
    END IF;
    INSERT INTO w_dispose_num_lst(dispose_id, reg_id, depa_id, dispose_num, status, start_wait_time, worker_id)
    VALUES (seq_w_dispose_num_lst.nextval, p_reg_id, v_depa, next_num(v_depa), 0, sysdate, p_worker_id);
    p_flag := 0;
  END;

  -- The department is done with the examinee. One who was waiting for it goes on to the next ordinary
  -- department or, with none open, leaves the ordinary queue; -23002 when combinations are left that
  -- no department can take now and no special department is waiting for the examinee.
  PROCEDURE wp_Finish_Dispose_RegID_DepaID(p_reg_id IN NUMBER, p_depa_id IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
    n NUMBER(10);
    m NUMBER(10);
    v_depa NUMBER(10);
  BEGIN
    UPDATE w_dispose_exam_com SET is_finished = 1 WHERE reg_id = p_reg_id AND depa_id = p_depa_id;
    DELETE FROM w_special_dispose_num_lst WHERE reg_id = p_reg_id AND depa_id = p_depa_id;
    SELECT count(*) INTO n FROM w_dispose_num_lst WHERE reg_id = p_reg_id AND depa_id <> p_depa_id;
    IF n = 0 THEN
      v_depa := next_depa(p_reg_id);
      IF v_depa IS NULL THEN
        SELECT count(*) INTO n FROM w_dispose_exam_com e JOIN jb_department_lst d ON d.depa_id = e.depa_id
         WHERE e.reg_id = p_reg_id AND e.is_finished = 0 AND nvl(d.is_special, 0) = 0;
        SELECT count(*) INTO m FROM w_special_dispose_num_lst WHERE reg_id = p_reg_id;
        IF n > 0 AND m = 0 THEN p_flag := -23002; RETURN; END IF;
        DELETE FROM w_dispose_num_lst WHERE reg_id = p_reg_id;
      ELSE
        n := next_num(v_depa);
        UPDATE w_dispose_num_lst SET depa_id = v_depa, dispose_num = n, status = 0, ksname = NULL, start_wait_time = sysdate, worker_id = p_worker_id
         WHERE reg_id = p_reg_id;
        IF SQL%ROWCOUNT = 0 THEN
          INSERT INTO w_dispose_num_lst(dispose_id, reg_id, depa_id, dispose_num, status, start_wait_time, worker_id)
          VALUES (seq_w_dispose_num_lst.nextval, p_reg_id, v_depa, n, 0, sysdate, p_worker_id);
        END IF;
      END IF;
    END IF;
    p_flag := 0;
  END;

  -- -1 when the examinee is in no queue.
  PROCEDURE wp_suspend_all_by_reg_id(p_reg_id IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
    n NUMBER(10);
  BEGIN
    DELETE FROM w_dispose_num_lst WHERE reg_id = p_reg_id;
    n := SQL%ROWCOUNT;
    DELETE FROM w_special_dispose_num_lst WHERE reg_id = p_reg_id;
    n := n + SQL%ROWCOUNT;
    p_flag := CASE WHEN n > 0 THEN 0 ELSE -1 END;
  END;

  -- Clears the queues of days before today.
  PROCEDURE wp_init_today_data(p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
  BEGIN
    DELETE FROM w_dispose_exam_com WHERE reg_id IN (SELECT reg_id FROM w_dispose_num_lst WHERE start_wait_time < trunc(sysdate));
    DELETE FROM w_dispose_num_lst WHERE start_wait_time < trunc(sysdate);
    DELETE FROM w_special_dispose_num_lst WHERE start_wait_time < trunc(sysdate);
    p_flag := 0;
  END;

  -- Lists anew the examinee's unchecked combinations with their departments; -1 no such registration.
  PROCEDURE wp_ReCreateDisposeExamCom(p_reg_id IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
    n NUMBER(10);
  BEGIN
    SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_reg_id;
    IF n = 0 THEN p_flag := -1; RETURN; END IF;
    DELETE FROM w_dispose_exam_com WHERE reg_id = p_reg_id;
    INSERT INTO w_dispose_exam_com(exam_com_id, reg_id, com_id, depa_id, level_num, is_finished)
    SELECT seq_w_dispose_exam_com.nextval, m.reg_id, m.com_id, w.depa_id, w.level_num, 0
      FROM wv_not_check_com m JOIN w_department_power w ON w.com_id = m.com_id
     WHERE m.reg_id = p_reg_id AND nvl(w.use_flag, 1) = 1;
    p_flag := 0;
  END;

  -- Sends the examinee to the end of another department's queue; -1 not queueing, -2 no such department.
  PROCEDURE wp_re_queue3(p_dispose_id IN NUMBER, p_target_depa_id IN NUMBER, p_worker_id IN NUMBER, p_flag OUT NUMBER) AS
    n NUMBER(10);
  BEGIN
    SELECT count(*) INTO n FROM w_dispose_num_lst WHERE dispose_id = p_dispose_id;
    IF n = 0 THEN p_flag := -1; RETURN; END IF;
    SELECT count(*) INTO n FROM jb_department_lst WHERE depa_id = p_target_depa_id;
    IF n = 0 THEN p_flag := -2; RETURN; END IF;
    n := next_num(p_target_depa_id);
    UPDATE w_dispose_num_lst SET depa_id = p_target_depa_id, dispose_num = n, status = 0, ksname = NULL, start_wait_time = sysdate, worker_id = p_worker_id
     WHERE dispose_id = p_dispose_id;
    p_flag := 0;
  END;

  -- How many prerequisite departments of p_depa_id the examinee still has combinations in.
  FUNCTION get_prep_depa_count(p_dispose_id NUMBER, p_depa_id NUMBER) RETURN NUMBER AS
    n NUMBER(10);
  BEGIN
    SELECT count(DISTINCT p.prep_depa_id) INTO n
      FROM w_dispose_num_lst w
      JOIN w_dispose_exam_com e ON e.reg_id = w.reg_id AND e.is_finished = 0
      JOIN w_depa_prerequisite p ON p.prep_depa_id = e.depa_id AND p.depa_id = p_depa_id
     WHERE w.dispose_id = p_dispose_id;
    RETURN n;
  END;
END;
$$
DELIMITER ;
