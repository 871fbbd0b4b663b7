-- Priorities of an activity.
insert into w_priority_code_lst(priority_code, priority_name) values (0, '低');
insert into w_priority_code_lst(priority_code, priority_name) values (1, '普通');
insert into w_priority_code_lst(priority_code, priority_name) values (2, '高');
-- The priority of the check-up notices the services send (FuWuBF).
insert into w_priority_code_lst(priority_code, priority_name) values (5, '通知');
