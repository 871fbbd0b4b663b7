-- The durations an activity may take.
insert into w_duration_minutes_lst(duration_minutes, duration_minutes_name) values (15, '15分钟');
insert into w_duration_minutes_lst(duration_minutes, duration_minutes_name) values (30, '30分钟');
insert into w_duration_minutes_lst(duration_minutes, duration_minutes_name) values (60, '1小时');
insert into w_duration_minutes_lst(duration_minutes, duration_minutes_name) values (120, '2小时');
insert into w_duration_minutes_lst(duration_minutes, duration_minutes_name) values (1, '1分钟');
