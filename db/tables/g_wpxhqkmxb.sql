create table g_wpxhqkmxb (
  g_wpxhqkmxb_id number(10) primary key,
  g_wp_id number(10),
  xhsj date default sysdate,
  xhsl number(12,2),
  xhgz varchar2(100),
  memo varchar2(200)
);
