create table tj_clientphoto (
  photo_id number(10) primary key,
  reg_id number(10),
  create_by number(10),
  modify_by number(10),
  use_state_id number(10),
  createtime date,
  memo varchar2(500),
  memo_sj varchar2(2000),
  memo_jg varchar2(2000),
  pacs_hit varchar2(100),
  file_name varchar2(200),
  ftpuserid varchar2(50),
  ftppassword varchar2(50),
  imagesavetype varchar2(20),
  imagetype varchar2(20),
  photo blob
);
