-- The combos of the nucleic acid and antibody reports (names holding 核酸 or 抗体), as a comma list of their ids; "null" when there are none.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetXinGuanComIdList RETURN VARCHAR2
AS
  v VARCHAR2(4000);
BEGIN
  SELECT group_concat(com_id) INTO v FROM tc_com WHERE com_name LIKE '%核酸%' OR com_name LIKE '%抗体%';
  RETURN nvl(v, 'null');
END;
$$
DELIMITER ;
