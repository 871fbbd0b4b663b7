create table fw_recheckabs (
  abs_id number(10),
  recheckks_id number(10),
  auto_id number(10) primary key,
  abnormitys_name varchar2(200),
  item_name varchar2(200),
  report_m_abnormitys_id number(10),
  yc_id number(10)
);
