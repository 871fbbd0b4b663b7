create table report_m_iils_detial (
  report_m_iils_detial_id number(10) primary key,
  detial_name varchar2(200),
  report_m_iils_id number(10),
  place number(10)
);
