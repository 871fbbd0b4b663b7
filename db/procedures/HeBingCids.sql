-- Merges clients: the registrations of the secondary clients (p_fuCids, comma-separated cids) pass to the main client p_zhuCid.
DELIMITER $$
CREATE OR REPLACE PROCEDURE HeBingCids(
  p_zhuCid IN NUMBER,
  p_fuCids IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_client WHERE cid = p_zhuCid;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  UPDATE tj_regist SET cid = p_zhuCid
   WHERE cid <> p_zhuCid AND instr(',' || replace(p_fuCids, ' ', '') || ',', ',' || cid || ',') > 0;
  p_flag := '0';
END;
$$
DELIMITER ;
