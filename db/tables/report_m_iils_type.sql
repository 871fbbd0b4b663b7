create table report_m_iils_type (
  ills_type_id number(10) primary key,
  ills_type_name varchar2(100),
  memo varchar2(200)
);
