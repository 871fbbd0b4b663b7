create table cx_lis_blood_record_main (
  blood_record_main_id number(10) primary key,
  sign1 blob,
  sign2 blob,
  create_by number(10),
  memo varchar2(200),
  create_time date default sysdate
);
