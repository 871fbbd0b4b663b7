create table jb_function_log (
  worker_id number(10),
  function_id number(10),
  create_time date default sysdate
);
