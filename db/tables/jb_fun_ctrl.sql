create table jb_fun_ctrl (
  fun_ctrl_id number(10) primary key,
  function_id number(10),
  ctrl_mdl_id number(10),
  create_by number(10),
  create_time date default sysdate
);
