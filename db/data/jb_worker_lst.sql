insert into jb_worker_lst(worker_id, worker_name, real_name, use_state_id) values (1, 'admin', '系统管理员', 1);
