-- The kinds of object a work-queue item holds (w_queue_item_lst.object_type_code).
insert into w_object_lst(object_id, object_name) values (1, '电子邮件');
insert into w_object_lst(object_id, object_name) values (2, '短信');
insert into w_object_lst(object_id, object_name) values (3, '电话');
insert into w_object_lst(object_id, object_name) values (4, '信函');
insert into w_object_lst(object_id, object_name) values (5, '传真');
insert into w_object_lst(object_id, object_name) values (6, '任务');
insert into w_object_lst(object_id, object_name) values (7, '约会');
