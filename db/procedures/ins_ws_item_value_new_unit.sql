-- Stores one worksheet result for a barcode (replacing an earlier one of the same item).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_ws_item_value_new_unit(
  p_barcode IN VARCHAR2,
  p_check_result IN VARCHAR2,
  p_doc_name IN VARCHAR2,
  p_tdate IN DATE,
  p_item_name IN VARCHAR2,
  p_updown IN VARCHAR2,
  p_result_state IN VARCHAR2,
  p_sh_doc_name IN VARCHAR2,
  p_unit IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM ws_item_value WHERE barcode = p_barcode AND item_name = p_item_name;
  INSERT INTO ws_item_value(id, barcode, check_result, doc_name, tdate, item_name, updown, result_state, sh_doc_name, unit, create_time)
  VALUES (seq_ws_item_value.nextval, p_barcode, p_check_result, p_doc_name, p_tdate, p_item_name, p_updown, p_result_state, p_sh_doc_name, p_unit, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
