-- Adds a client; E0001 when the client code is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_kh_client(
  p_ccode IN VARCHAR2,
  p_name IN VARCHAR2,
  p_birthday IN DATE,
  p_client_use_state_id IN NUMBER,
  p_sex_id IN NUMBER,
  p_create_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_client WHERE ccode = p_ccode;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO kh_client(cid, ccode, name, pym, birthday, client_use_state_id, sex_id, create_by, create_time)
  VALUES (seq_kh_client.nextval, p_ccode, p_name, f_pym(p_name), p_birthday, p_client_use_state_id, p_sex_id, p_create_by, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
