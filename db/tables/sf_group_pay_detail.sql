create table sf_group_pay_detail (
  group_pay_detail_id number(10) primary key,
  group_pay_id number(10),
  check_pay_id number(10)
);
