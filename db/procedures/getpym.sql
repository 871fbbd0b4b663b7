-- Pinyin initials of a name, as f_pym.
DELIMITER $$
CREATE OR REPLACE FUNCTION getpym(p_name VARCHAR2) RETURN VARCHAR2
AS
BEGIN
  RETURN f_pym(p_name);
END;
$$
DELIMITER ;
