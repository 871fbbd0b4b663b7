create table jb_wk_group_role (
  group_id number(10),
  role_id number(10),
  worker_id number(10),
  create_time date default sysdate
);
