create table q_page (
  id number(10) primary key,
  code varchar2(50)
);
