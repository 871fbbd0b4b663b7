create table q_item (
  id varchar2(50) primary key,
  pageid varchar2(50),
  moduleid varchar2(50),
  groupid varchar2(50),
  name varchar2(200),
  code varchar2(50),
  value varchar2(200)
);
