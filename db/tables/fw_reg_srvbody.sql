create table fw_reg_srvbody (
  reg_id number(10),
  body_id number(10),
  reg_srvbody_id number(10) primary key,
  finish_time date,
  is_finished number(10)
);
