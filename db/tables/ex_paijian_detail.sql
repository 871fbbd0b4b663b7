create table ex_paijian_detail (
  pj_detail_id number(10) primary key,
  pj_id number(10),
  day date,
  group_name varchar2(200),
  num number(10),
  memo varchar2(200),
  create_by_id number(10),
  create_time date default sysdate
);
