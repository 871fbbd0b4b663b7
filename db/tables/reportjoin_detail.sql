create table reportjoin_detail (
  detail_id number(10) primary key,
  main_id number(10),
  wherefrom varchar2(200),
  itemcode varchar2(200),
  itemname varchar2(200),
  cwtype varchar2(200),
  unit varchar2(200),
  itemprice number(12,2),
  num number(12,2),
  money number(12,2)
);
