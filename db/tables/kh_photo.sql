create table kh_photo (
  cid number(10) primary key,
  photo blob
);
