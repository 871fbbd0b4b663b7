insert into jb_para_type(parameter_type_id, parameter_type_name, place, father) values (1, '开关', 1, 0);
insert into jb_para_type(parameter_type_id, parameter_type_name, place, father) values (2, '文本', 2, 0);
