create table fw_batch_srvbody (
  gr_batch_id number(10),
  body_id number(10),
  batch_srvbody_id number(10) primary key,
  is_finished number(10),
  finish_time date
);
