create table fw_publicholiday (
  holiday_name varchar2(200),
  holiday_date varchar2(200),
  holiday_condtion_per varchar2(200),
  holiday_body_per varchar2(200),
  holiday_condtion_grp varchar2(200),
  holiday_body_grp varchar2(200),
  holiday_uiset_level varchar2(200),
  holiday_uiset_sex varchar2(200),
  holiday_uiset_grp varchar2(200),
  holiday_age1 varchar2(200),
  holiday_age2 varchar2(200),
  holiday_sendtime varchar2(200),
  holiday_id number(10) primary key
);
