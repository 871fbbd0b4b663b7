create table tj_dictionarys (
  dictionarys_id number(10) primary key,
  dictionarys_type_code varchar2(50),
  dictionarys_code varchar2(50),
  dictionarys_name varchar2(100)
);
