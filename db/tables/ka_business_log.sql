create table ka_business_log (
  business_log_id number(10) primary key,
  card_id number(10),
  money number(12,2),
  memo varchar2(50),
  reg_id number(10),
  ip varchar2(50),
  create_by number(10),
  create_time date default sysdate
);
