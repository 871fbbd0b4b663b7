-- Sets the combos of a combo union to p_com_id_str (comma-separated combo ids); E0002 when the union is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tc_com_union_detail(
  p_tc_com_union_id IN NUMBER,
  p_com_id_str IN VARCHAR2,
  p_create_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_com_union WHERE tc_com_union_id = p_tc_com_union_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  DELETE FROM tc_com_union_detail WHERE tc_com_union_id = p_tc_com_union_id;
  FOR i IN 1 .. nvl(length(p_com_id_str) - length(replace(p_com_id_str, ',', '')) + 1, 0) LOOP
    IF length(trim(substring_index(substring_index(p_com_id_str, ',', i), ',', -1))) > 0 THEN
      INSERT INTO tc_com_union_detail(tc_com_union_id, com_id, create_by, create_time) VALUES (p_tc_com_union_id, trim(substring_index(substring_index(p_com_id_str, ',', i), ',', -1)), p_create_by, sysdate);
    END IF;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
