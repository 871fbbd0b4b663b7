create table tj_main_check_cache (
  worker_id number(10)
);
