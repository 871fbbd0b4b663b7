create table printrelation (
  id number(10) primary key,
  flag varchar2(50),
  type varchar2(50),
  "key" varchar2(100),
  relation varchar2(100)
);
