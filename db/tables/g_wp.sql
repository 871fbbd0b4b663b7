create table g_wp (
  wpbh varchar2(50) primary key,
  wpmc varchar2(100),
  syyq varchar2(100)
);
