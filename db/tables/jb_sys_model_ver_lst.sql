create table jb_sys_model_ver_lst (
  sys_model_id number(10) primary key,
  model_no varchar2(200),
  model_name varchar2(200),
  version_no varchar2(200),
  new_version_no varchar2(200),
  sys_version_no varchar2(200),
  md5_value varchar2(200),
  developer_id number(10),
  update_time date
);
