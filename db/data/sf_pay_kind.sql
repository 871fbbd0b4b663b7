-- The kinds of payment and the table whose record each pays (AccountBF: 1 缴费, 2 团体结账, 3 组合减项登记).
insert into sf_pay_kind(pay_kind_id, pay_kind_name, table_name, place, pym, is_defalt_show) values (1, '缴费', 'sf_check_pay', 1, 'jf', 1);
insert into sf_pay_kind(pay_kind_id, pay_kind_name, table_name, place, pym) values (2, '团体结账', 'sf_gr_pay', 2, 'ttjz');
insert into sf_pay_kind(pay_kind_id, pay_kind_name, table_name, place, pym) values (3, '组合减项登记', 'sf_check_pay', 3, 'zhjxdj');
