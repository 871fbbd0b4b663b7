-- The kinds of occupational check-up.
insert into tj_zyb_jclb(tj_zyb_jclbid, jclb_name, place) values (1, '上岗前', 1);
insert into tj_zyb_jclb(tj_zyb_jclbid, jclb_name, place) values (2, '在岗期间', 2);
insert into tj_zyb_jclb(tj_zyb_jclbid, jclb_name, place) values (3, '离岗时', 3);
insert into tj_zyb_jclb(tj_zyb_jclbid, jclb_name, place) values (4, '应急', 4);
