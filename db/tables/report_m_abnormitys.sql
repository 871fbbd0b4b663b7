create table report_m_abnormitys (
  report_m_abnormitys_id number(10) primary key,
  abnormitys_name varchar2(200),
  place number(10),
  pym varchar2(200),
  sicken_rate number(12,2),
  abnormitys_type_id number(10),
  memo varchar2(200),
  state varchar2(200)
);
