-- Priorities of an activity.
insert into w_priority_code_lst(priority_code, priority_name) values (0, '低');
insert into w_priority_code_lst(priority_code, priority_name) values (1, '普通');
insert into w_priority_code_lst(priority_code, priority_name) values (2, '高');
