create table w_queue_item_lst (
  queue_item_id number(10) primary key,
  queue_id number(10),
  object_id number(10),
  object_type_code number(10),
  title varchar2(200),
  entered_on date,
  priority_code number(10),
  to_recipients varchar2(500),
  sender varchar2(100),
  created_on date,
  created_by number(10),
  modified_on date,
  modified_by number(10),
  state_code number(10),
  status_code number(10),
  deletion_state_code number(10)
);
