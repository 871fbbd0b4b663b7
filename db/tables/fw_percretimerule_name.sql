create table fw_percretimerule_name (
  percrerule_id number(10),
  timerule_nameid number(10),
  cretime_name_id number(10) primary key
);
