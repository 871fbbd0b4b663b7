-- The pay types the code names (AccountBF, GroupPayQueryBF: 1 and 3 paid in, 2 and 4 refunded; sftype 缴费, 退费, 加项, 减项):
-- 1 a registration's check-up, 3 its added combos, 4 its removed combos.
insert into sf_pay_type(pay_type_id, pay_type_name, use_state_id, place, pym, can_del, is_show, is_defalt_show) values (1, '缴费', 1, 1, 'jf', 0, 1, 1);
insert into sf_pay_type(pay_type_id, pay_type_name, use_state_id, place, pym, can_del, is_show) values (2, '退费', 1, 2, 'tf', 0, 1);
insert into sf_pay_type(pay_type_id, pay_type_name, use_state_id, place, pym, can_del, is_show) values (3, '加项', 1, 3, 'jx', 0, 1);
insert into sf_pay_type(pay_type_id, pay_type_name, use_state_id, place, pym, can_del, is_show) values (4, '减项', 1, 4, 'jx', 0, 1);
