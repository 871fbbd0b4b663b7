-- The p_i-th piece (from 1) of a comma-separated list; NULL past its end (an empty list has one empty piece:
-- in Oracle mode replace gives an empty result as NULL).
DELIMITER $$
CREATE OR REPLACE FUNCTION f_list_item(p_list VARCHAR2, p_i NUMBER) RETURN VARCHAR2
AS
BEGIN
  IF p_list IS NULL OR p_i > length(p_list) - nvl(length(replace(p_list, ',', '')), 0) + 1 THEN
    RETURN NULL;
  END IF;
  RETURN substring_index(substring_index(p_list, ',', p_i), ',', -1);
END;
$$
DELIMITER ;
