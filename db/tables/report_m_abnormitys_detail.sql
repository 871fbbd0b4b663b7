create table report_m_abnormitys_detail (
  m_abnormitys_detail_id number(10) primary key,
  abnormitys_detail_ksname_id number(10),
  report_m_abnormitys_id number(10),
  place number(10)
);
