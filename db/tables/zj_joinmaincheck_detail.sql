create table zj_joinmaincheck_detail (
  joinmaincheck_detail_id number(10) primary key,
  joinmaincheck_id number(10),
  item_id number(10),
  item_name varchar2(200),
  ksid number(10),
  ksname varchar2(200),
  item_state varchar2(100),
  item_statecn varchar2(100)
);
