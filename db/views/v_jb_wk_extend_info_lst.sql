create or replace view v_jb_wk_extend_info_lst as
select e.worker_extend_info_id, e.worker_id, e.info_type_id, e.info_content, e.wor_worker_id, e.create_time, t.info_type_name
from jb_wk_extend_info_lst e
left join jb_wk_info_type_lst t on t.info_type_id = e.info_type_id;
