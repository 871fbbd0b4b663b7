-- Adds a row to reportjoin_detail.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_reportjoin_detail(
  p_MAIN_ID IN NUMBER,
  p_WHEREFROM IN VARCHAR2,
  p_ITEMCODE IN VARCHAR2,
  p_ITEMNAME IN VARCHAR2,
  p_CWTYPE IN VARCHAR2,
  p_UNIT IN VARCHAR2,
  p_ITEMPRICE IN NUMBER,
  p_NUM IN NUMBER,
  p_MONEY IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO reportjoin_detail(detail_id, main_id, wherefrom, itemcode, itemname, cwtype, unit, itemprice, num, money)
  VALUES (seq_reportjoin_detail.nextval, p_MAIN_ID, p_WHEREFROM, p_ITEMCODE, p_ITEMNAME, p_CWTYPE, p_UNIT, p_ITEMPRICE, p_NUM, p_MONEY);
  p_flag := '0';
END;
$$
DELIMITER ;
