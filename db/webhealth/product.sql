-- Stand-in for the web health site's products (schema webhealth_dbm) that fw_customillsforieBF offers for a
-- custom illness: one row a product of a product type. Kept across loads; the site writes it, here the tests do.
create database if not exists webhealth_dbm character set utf8mb4;
create table if not exists webhealth_dbm.product (
  product_id number(10) primary key,
  product_name varchar2(200),
  remark varchar2(500),
  type_id number(10)
);
