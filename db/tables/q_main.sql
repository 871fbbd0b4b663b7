create table q_main (
  id number(10) primary key,
  regid number(10),
  pageid varchar2(50)
);
