-- The flags of a check result (normal, abnormal ...), looked up by name when a department summary is saved.
insert into xm_check_result_state(check_result_flag_id, check_result_flag_name) values (1, '正常');
insert into xm_check_result_state(check_result_flag_id, check_result_flag_name) values (2, '异常');
insert into xm_check_result_state(check_result_flag_id, check_result_flag_name) values (3, '偏高');
insert into xm_check_result_state(check_result_flag_id, check_result_flag_name) values (4, '偏低');
