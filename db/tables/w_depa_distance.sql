create table w_depa_distance (
  depa_distance_id number(10) primary key,
  depa_id number(10),
  target_depa_id number(10),
  seconds number(10),
  created_by number(10),
  created_time date default sysdate
);
