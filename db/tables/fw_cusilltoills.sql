create table fw_cusilltoills (
  autoid number(10),
  ill_id number(10),
  dyid number(10) primary key
);
