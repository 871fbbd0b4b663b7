create table kh_client_info_type (
  info_type_id number(10) primary key,
  info_type_name varchar2(50),
  parent_id number(10),
  order_id number(10),
  info_type_grp_code varchar2(50),
  use_flag number(10)
);
