create table report_m_abnormitys_type (
  m_abnormitys_type_id number(10) primary key,
  abnormitys_type_name varchar2(100),
  memo varchar2(200)
);
