-- The top node of a service setting: its parents (father) followed up to the one that has none.
DELIMITER $$
CREATE OR REPLACE FUNCTION FW_Getfather_SerBodyPersSet(p_id VARCHAR2) RETURN VARCHAR2
AS
  v_id NUMBER(10) := to_number(p_id);
  v_father NUMBER(10);
  n NUMBER(10) := 0;
BEGIN
  WHILE n < 20 LOOP
    SELECT max(father) INTO v_father FROM fw_serbodypersset WHERE srvbodypers_id = v_id;
    EXIT WHEN v_father IS NULL OR v_father = 0 OR v_father = v_id;
    v_id := v_father;
    n := n + 1;
  END LOOP;
  RETURN v_id || '';
END;
$$
DELIMITER ;
