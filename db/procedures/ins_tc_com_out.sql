-- Sets the outside-sent combos to p_com_id_string (p_count comma-separated combo ids).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tc_com_out(
  p_com_id_string IN VARCHAR2,
  p_create_by IN NUMBER,
  p_count IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM tc_com_out;
  FOR i IN 1 .. nvl(p_count, 0) LOOP
    IF length(trim(substring_index(substring_index(p_com_id_string, ',', i), ',', -1))) > 0 THEN
      INSERT INTO tc_com_out(com_id, create_by, create_time) VALUES (trim(substring_index(substring_index(p_com_id_string, ',', i), ',', -1)), p_create_by, sysdate);
    END IF;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
