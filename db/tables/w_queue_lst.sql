create table w_queue_lst (
  queue_id number(10) primary key,
  queue_type_code number(10),
  parent_id number(10),
  name varchar2(100),
  description varchar2(2000),
  primary_worker_id number(10),
  owner_worker_id number(10),
  emailaddress varchar2(100),
  priority_code number(10),
  created_on date,
  created_by number(10),
  modified_on date,
  modified_by number(10),
  state_code number(10),
  status_code number(10),
  deletion_state_code number(10)
);
