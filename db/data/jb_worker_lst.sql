insert into jb_worker_lst(worker_id, worker_name, real_name, use_state_id) values (1, 'admin', '系统管理员', 1);
-- Worker 6: the operator the member questionnaire's import into the check-up (Wz_result_itemBF) records its findings under.
insert into jb_worker_lst(worker_id, worker_name, real_name, use_state_id) values (6, 'wj', '问卷录入', 1);
