create table jb_worker_role_function (
  role_id number(10),
  function_id number(10),
  use_flag number(10) default 1,
  worker_id number(10),
  create_time date default sysdate
);
