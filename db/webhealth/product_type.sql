-- Stand-in for the web health site's product types (schema webhealth_dbm), read with its products.
create database if not exists webhealth_dbm character set utf8mb4;
create table if not exists webhealth_dbm.product_type (
  type_id number(10) primary key,
  type_name varchar2(200)
);
