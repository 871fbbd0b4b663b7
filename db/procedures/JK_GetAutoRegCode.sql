-- Next automatic registration code (eight digits; the caller adds its check digit).
DELIMITER $$
CREATE OR REPLACE PROCEDURE JK_GetAutoRegCode(p_resultCode OUT VARCHAR2)
AS
BEGIN
  p_resultCode := lpad(seq_jk_reg_code.nextval, 8, '0');
END;
$$
DELIMITER ;
