create table zj_notmaincheckedexport (
  export_id number(10) primary key,
  reg_id number(10),
  export_by number(10),
  export_memo varchar2(200),
  export_count number(10),
  export_time date default sysdate
);
