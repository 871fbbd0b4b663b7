-- Adds a row to fw_cusilltoproducts.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_cusilltoproducts(
  p_autoid IN NUMBER,
  p_product_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_cusilltoproducts(compore_id, autoid, product_id)
  VALUES (seq_fw_cusilltoproducts.nextval, p_autoid, p_product_id);
  p_flag := '0';
END;
$$
DELIMITER ;
