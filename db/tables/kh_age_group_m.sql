create table kh_age_group_m (
  age_group_m_id number(10) primary key,
  down number(10),
  up number(10),
  place number(10)
);
