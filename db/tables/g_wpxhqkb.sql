create table g_wpxhqkb (
  g_wpxhqkb_id number(10) primary key,
  g_wp_id number(10),
  wpsyckl number(12,2) default 0,
  ckl number(12,2) default 0,
  xhzl number(12,2) default 0,
  ckzsl number(12,2) default 0,
  scph varchar2(50),
  yxq varchar2(50),
  zhxhsj date
);
