insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (57, '用餐', 1, 57, 'yc', 0, 1);
