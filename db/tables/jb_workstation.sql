create table jb_workstation (
  worker_id number(10) primary key,
  worksetroles varchar2(4000)
);
