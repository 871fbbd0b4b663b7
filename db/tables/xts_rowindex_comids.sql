create table xts_rowindex_comids (
  sex_id number(10),
  comids varchar2(2000),
  rowindex number(10)
);
