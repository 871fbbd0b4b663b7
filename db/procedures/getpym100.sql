-- Pinyin initials of a name, at most 100 characters (see f_pym).
DELIMITER $$
CREATE OR REPLACE FUNCTION getpym100(p_name VARCHAR2) RETURN VARCHAR2
AS
BEGIN
  RETURN substr(f_pym(p_name), 1, 100);
END;
$$
DELIMITER ;
