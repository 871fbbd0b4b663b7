-- Stand-in for the LIS database's result view (schema zhlis) that InPutLisDataFendaVio reads over the
-- LIS connection: one row a test result, keyed by the lab barcode (per_doctadviseno). Kept across loads;
-- the LIS writes it, here the tests do.
create database if not exists zhlis character set utf8mb4;
create table if not exists zhlis.vi_testresult_tj (
  per_doctadviseno varchar2(50),
  barcode_tj varchar2(50),
  testid varchar2(50),
  testresult varchar2(200),
  reflo varchar2(50),
  refhi varchar2(50),
  hint varchar2(20),
  receiver varchar2(50),
  checkoperator varchar2(50),
  receivetime date
);
