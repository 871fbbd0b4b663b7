create table report_m_abnormitys_coms (
  m_abnormitys_coms_id number(10) primary key,
  report_m_abnormitys_id number(10),
  com_id number(10)
);
