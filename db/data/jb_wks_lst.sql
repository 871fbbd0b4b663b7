insert into jb_wks_lst(wks_id, wks_name) values (1, '登记台');
insert into jb_wks_lst(wks_id, wks_name) values (3, '后台管理');
