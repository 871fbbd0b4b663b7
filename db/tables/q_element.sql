create table q_element (
  id varchar2(50) primary key,
  name varchar2(200)
);
