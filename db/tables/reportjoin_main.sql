create table reportjoin_main (
  main_id number(10) primary key,
  statisticsdate1 date,
  statisticsdate2 date,
  statisticsmoney number(12,2),
  othermoney number(12,2),
  joinmoney number(12,2),
  joindate date,
  create_by number(10),
  create_name varchar2(200),
  create_time date default sysdate
);
