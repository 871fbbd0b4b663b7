-- Pinyin initials of a name (GB2312 first-level characters; other characters kept as they are, upper-cased).
DELIMITER $$
CREATE OR REPLACE FUNCTION f_pym(p_name VARCHAR2) RETURN VARCHAR2
AS
  r VARCHAR2(4000) := '';
  c VARCHAR2(4);
  i NUMBER(10) := 1;
BEGIN
  WHILE i <= nvl(char_length(p_name), 0) LOOP
    c := substr(p_name, i, 1);
    IF octet_length(c) = 1 THEN
      r := r || upper(c);
    ELSE
      r := r || nvl(elt(interval(conv(hex(convert(c USING gbk)), 16, 10),
        45217,45253,45761,46318,46826,47010,47297,47614,48119,49062,49324,49896,50371,50614,50622,50906,51387,51446,52218,52698,52980,53689,54481),
        'A','B','C','D','E','F','G','H','J','K','L','M','N','O','P','Q','R','S','T','W','X','Y','Z'), '');
    END IF;
    i := i + 1;
  END LOOP;
  RETURN r;
END;
$$
DELIMITER ;
