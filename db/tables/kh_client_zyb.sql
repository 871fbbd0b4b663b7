create table kh_client_zyb (
  id number(10) primary key,
  regid number(10),
  workercode varchar2(50),
  check_type number(10),
  working_age number(10),
  workyears number(10),
  harmfulyears number(10),
  workertype varchar2(200),
  workshop varchar2(200),
  industrytype varchar2(200),
  harmfulfactors varchar2(1000),
  taboo varchar2(1000),
  remark varchar2(1000),
  result varchar2(1000)
);
