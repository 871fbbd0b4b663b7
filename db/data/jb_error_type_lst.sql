insert into jb_error_type_lst(error_type_id, error_type_name, parent_id, order_id, use_flag) values (1, '数据校验', 0, 1, 1);
