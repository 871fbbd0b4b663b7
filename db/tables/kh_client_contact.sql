create table kh_client_contact (
  client_contact_id number(10) primary key,
  contact_type_id number(10),
  cid number(10),
  create_by number(10),
  content varchar2(4000),
  memo varchar2(200),
  use_state_id number(10),
  is_defalt_show number(10) default 0,
  modify_by number(10),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
