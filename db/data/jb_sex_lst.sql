-- The two sexes the clients, reports and guide sheets name (kh_client.sex_id).
insert into jb_sex_lst(sex_id, sex, sex_name, use_state_id, place, pym, can_del, is_show) values (1, 'M', '男', 1, 1, 'N', 0, 1);
insert into jb_sex_lst(sex_id, sex, sex_name, use_state_id, place, pym, can_del, is_show) values (2, 'F', '女', 1, 2, 'N', 0, 1);
