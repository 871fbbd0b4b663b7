-- Oracle built-ins that MariaDB in Oracle mode lacks, as stored functions.
DELIMITER $$
CREATE OR REPLACE FUNCTION to_date(p_str VARCHAR2, p_fmt VARCHAR2) RETURN DATETIME
AS
  f VARCHAR2(100) := lower(p_fmt);
BEGIN
  f := replace(replace(replace(replace(replace(replace(replace(f, 'yyyy', '%Y'), 'mm', '%m'), 'dd', '%d'), 'hh24', '%H'), 'hh', '%h'), 'mi', '%i'), 'ss', '%s');
  -- Oracle takes any punctuation where the mask has some: '/' stands for '-'.
  RETURN str_to_date(replace(p_str, '/', '-'), replace(f, '/', '-'));
END;
$$
CREATE OR REPLACE FUNCTION trunc(p_date DATETIME) RETURN DATETIME
AS
BEGIN
  RETURN cast(cast(p_date AS DATE) AS DATETIME);
END;
$$
CREATE OR REPLACE FUNCTION to_number(p_str VARCHAR2) RETURN DOUBLE
AS
BEGIN
  RETURN cast(p_str AS DOUBLE);
END;
$$
-- wm_concat(x): the group's non-null values joined with commas.
CREATE OR REPLACE AGGREGATE FUNCTION wm_concat(p_value VARCHAR2) RETURN VARCHAR2
AS
  r VARCHAR2(4000);
BEGIN
  LOOP
    FETCH GROUP NEXT ROW;
    IF p_value IS NOT NULL THEN
      r := CASE WHEN r IS NULL THEN p_value ELSE r || ',' || p_value END;
    END IF;
  END LOOP;
EXCEPTION
  WHEN NO_DATA_FOUND THEN
    RETURN r;
END;
$$
DELIMITER ;
