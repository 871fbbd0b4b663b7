-- Age in whole years today of one born on p_birthday.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_age_by_bir(p_birthday DATE) RETURN NUMBER
AS
BEGIN
  RETURN timestampdiff(YEAR, p_birthday, sysdate);
END;
$$
DELIMITER ;
