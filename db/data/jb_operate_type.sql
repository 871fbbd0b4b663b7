insert into jb_operate_type(operate_type_id, operate_type_name, place) values (1, '新增', 1);
insert into jb_operate_type(operate_type_id, operate_type_name, place) values (2, '修改', 2);
insert into jb_operate_type(operate_type_id, operate_type_name, place) values (3, '删除', 3);
