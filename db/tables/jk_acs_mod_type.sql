create table jk_acs_mod_type (
  acs_mod_type_id number(10) primary key,
  acs_mod_type_name varchar2(100)
);
