create table tj_main_check_cache (
  worker_id number(10),
  reg_id number(10),
  cache_type number(10),
  create_time date default sysdate
);
