create table tj_process_record (
  record_id number(10) primary key,
  reg_id number(10),
  create_by number(10),
  modify_by number(10),
  createtime date default sysdate,
  endtime date,
  curr_ksid number(10),
  node_name varchar2(100),
  next_node_tip varchar2(200),
  realnext_node_id number(10),
  realnext_node_name varchar2(100)
);
