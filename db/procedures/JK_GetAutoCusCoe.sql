-- Next automatic customer code (eight digits; the caller adds its check digit and prefix).
DELIMITER $$
CREATE OR REPLACE PROCEDURE JK_GetAutoCusCoe(p_resultCode OUT VARCHAR2)
AS
BEGIN
  p_resultCode := lpad(seq_jk_cus_code.nextval, 8, '0');
END;
$$
DELIMITER ;
