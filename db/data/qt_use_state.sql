insert into qt_use_state(use_state_id, use_state_name, place) values (1, '在用', 1);
insert into qt_use_state(use_state_id, use_state_name, place) values (2, '停用', 2);
