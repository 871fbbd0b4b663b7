create table w_depa_prerequisite (
  depa_prerequisite_id number(10) primary key,
  depa_id number(10),
  prep_depa_id number(10),
  created_by number(10),
  created_time date default sysdate
);
