create table fw_grptyp_percrerul (
  percrerule_id number(10),
  grouptype_id number(10),
  gtype_pcrule_id number(10) primary key
);
