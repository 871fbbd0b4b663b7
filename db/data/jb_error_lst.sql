-- The error codes that the write procedures set in p_flag, with their messages.
insert into jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag) values (1, 1, 1, 'E0001', 0, 1, '名称已存在', 1);
insert into jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag) values (2, 1, 1, 'E0002', 0, 2, '记录不存在', 1);
insert into jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag) values (3, 1, 1, 'E0003', 0, 3, '该记录不允许删除', 1);
insert into jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag) values (801, 1, 1, 'E0801', 0, 801, '余额不足', 1);
insert into jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag) values (301, 1, 1, '-50', 0, 301, '相同父团体下已有同名子团体', 1);
insert into jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag) values (302, 1, 1, '-100', 0, 302, '团体编码已存在', 1);
insert into jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag) values (701, 1, 1, 'E0701', 0, 701, '该报告已申请入库', 1);
insert into jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag) values (702, 1, 1, 'E0702', 0, 702, '报告不在库中', 1);
insert into jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag) values (802, 1, 1, 'E0802', 0, 802, '库存不足', 1);
insert into jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag) values (601, 1, 1, 'E0601', 0, 601, '该登记已有总检记录', 1);
insert into jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag) values (602, 1, 1, 'E0602', 0, 602, '该检查结果已有建议', 1);
