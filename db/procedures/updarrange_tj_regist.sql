-- Puts a registration on an arrangement, taking its time span; E0002 when either is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE updArrange_tj_regist(
  p_reg_id IN NUMBER,
  p_arrange_id IN NUMBER,
  p_create_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_arrange WHERE arrange_id = p_arrange_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  UPDATE tj_regist r SET arrange_id = p_arrange_id,
         arrange_start_time = (SELECT state_time FROM tj_arrange a WHERE a.arrange_id = p_arrange_id),
         arrange_end_time = (SELECT end_time FROM tj_arrange a WHERE a.arrange_id = p_arrange_id),
         modify_by = p_create_by, modify_time = sysdate
   WHERE reg_id = p_reg_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
