create table wx_synchronous_data (
  line_id number(10) primary key,
  data_type_id varchar2(50),
  data_type_name varchar2(100),
  data_primary_key varchar2(100),
  create_time date default sysdate
);
