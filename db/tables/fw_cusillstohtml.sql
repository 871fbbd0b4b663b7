create table fw_cusillstohtml (
  autoid number(10),
  crersthtml_id number(10),
  compare_id number(10) primary key
);
