insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (57, '用餐', 1, 57, 'yc', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (58, '留尿', 1, 58, 'ln', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (59, '留便', 1, 59, 'lb', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (60, '抽血', 1, 60, 'cx', 0, 1);
-- The booking and registration states the procedures write (22 预约, 23 登记), which the lists and group reports name.
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (22, '预约', 1, 22, 'yy', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (23, '登记', 1, 23, 'dj', 0, 1);
-- The states the code selects by and names (NewStatBF.Query, Enum_Regist_State): 1 签到, 3 检中, 4, 49 and 56 检完, 34 收费, 48 主检完, 55 报告打印.
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (1, '签到', 1, 1, 'qd', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (34, '收费', 1, 34, 'sf', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (55, '报告打印', 1, 55, 'bgdy', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (3, '检中', 1, 3, 'jz', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (4, '检完', 1, 4, 'jw', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (48, '主检完', 1, 48, 'zjw', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (49, '检完', 1, 49, 'jw', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (56, '检完', 1, 56, 'jw', 0, 1);
-- The guide sheet's states logged when it is taken back (21 指引单回收, Enum_Regist_State) or made void (50 作废), which the guide history names.
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (21, '指引单回收', 1, 21, 'zydhs', 0, 1);
insert into tj_check_state(check_state_id, check_state_name, use_state_id, place, "key", can_del, is_show) values (50, '作废', 1, 50, 'zf', 0, 1);
