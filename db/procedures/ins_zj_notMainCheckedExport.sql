-- Records the export of checked-up registrations still without a main check: the first p_count reg ids of p_reg_id_string,
-- separated by 'セ'.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_zj_notMainCheckedExport(
  p_reg_id_string IN VARCHAR2,
  p_export_by IN NUMBER,
  p_export_memo IN VARCHAR2,
  p_count IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  v_reg NUMBER(10);
BEGIN
  FOR i IN 1 .. nvl(p_count, 0) LOOP
    v_reg := trim(substring_index(substring_index(p_reg_id_string, 'セ', i), 'セ', -1));
    INSERT INTO zj_notmaincheckedexport(export_id, reg_id, export_by, export_memo, export_count, export_time)
    VALUES (seq_zj_notmaincheckedexport.nextval, v_reg, p_export_by, p_export_memo, p_count, sysdate);
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
