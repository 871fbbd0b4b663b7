create or replace view v_wj_qst_item_result_mdl as
select t.can_del, t.create_by, j0.worker_name create_by_name, t.create_time, t.is_defalt_show, t.is_show, t.item_id, j1.item_name, t."key", t.memo, t.modify_by, j2.worker_name modify_by_name, t.modify_time, t.place, t.pym, t.qst_item_id, j3.qst_item_name, t.qst_item_result_mdl_id, t.result_name, t.result_value, t.use_state_id, j4.use_state_name
  from wj_qst_item_result_mdl t
  left join jb_worker_lst j0 on j0.worker_id = t.create_by
  left join fw_healthserveritem j1 on j1.item_id = t.item_id
  left join jb_worker_lst j2 on j2.worker_id = t.modify_by
  left join wj_qst_item j3 on j3.qst_item_id = t.qst_item_id
  left join qt_use_state j4 on j4.use_state_id = t.use_state_id;
