insert into jb_error_detail_type(error_detail_type_id, error_detail_type_name, place, father) values (1, '保存', 1, 0);
