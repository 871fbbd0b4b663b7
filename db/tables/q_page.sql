create table q_page (
  id varchar2(50) primary key,
  code varchar2(50),
  name varchar2(200)
);
