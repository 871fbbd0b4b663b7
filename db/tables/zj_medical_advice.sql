create table zj_medical_advice (
  zj_medical_advice_id number(10) primary key,
  medical_advice varchar2(2000),
  use_state_id number(10) default 1,
  modify_by number(10),
  modify_time date
);
