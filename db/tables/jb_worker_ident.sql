create table jb_worker_ident (
  worker_id number(10) primary key,
  specialty_id number(10),
  discipline_id number(10),
  academic_level_id number(10),
  sex_id number(10),
  birthday date,
  email varchar2(200),
  create_time date default sysdate,
  remark varchar2(2000)
);
