create table report_m_iils_coms (
  report_m_iils_coms_id number(10) primary key,
  report_m_iils_id number(10),
  com_id number(10)
);
