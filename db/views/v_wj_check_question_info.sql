create or replace view v_wj_check_question_info as
select q.create_time, q.check_question_info_id, q.question_result, q.memo, q.modify_time, q.reg_id, r.result_name, r.result_value,
       i.qst_item_name item_name, u.use_state_name, cw.real_name create_by_name, mw.real_name modify_by_name
from wj_check_question_info q
left join wj_qst_item_result_mdl r on r.qst_item_result_mdl_id = q.qst_item_result_mdl_id
left join wj_qst_item i on i.qst_item_id = r.qst_item_id
left join qt_use_state u on u.use_state_id = q.use_state_id
left join jb_worker_lst cw on cw.worker_id = q.create_by
left join jb_worker_lst mw on mw.worker_id = q.modify_by;
