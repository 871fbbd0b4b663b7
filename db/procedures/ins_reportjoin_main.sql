-- Adds a row to reportjoin_main.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_reportjoin_main(
  p_STATISTICSDATE1 IN DATE,
  p_STATISTICSDATE2 IN DATE,
  p_STATISTICSMONEY IN NUMBER,
  p_OTHERMONEY IN NUMBER,
  p_JOINMONEY IN NUMBER,
  p_JOINDATE IN DATE,
  p_CREATE_BY IN NUMBER,
  p_CREATE_NAME IN VARCHAR2,
  p_mainId OUT NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO reportjoin_main(main_id, statisticsdate1, statisticsdate2, statisticsmoney, othermoney, joinmoney, joindate, create_by, create_name, create_time)
  VALUES (seq_reportjoin_main.nextval, p_STATISTICSDATE1, p_STATISTICSDATE2, p_STATISTICSMONEY, p_OTHERMONEY, p_JOINMONEY, p_JOINDATE, p_CREATE_BY, p_CREATE_NAME, sysdate);
  p_mainId := seq_reportjoin_main.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
