create or replace view v_wj_qst_item as
select t.can_del, t.create_by, j0.worker_name create_by_name, t.create_time, t.is_defalt_show, t.is_must_fill, t.is_show, t."key", t.memo, t.modify_by, j1.worker_name modify_by_name, t.modify_time, t.place, t.pym, t.qst_item_id, t.qst_item_name, t.qst_item_type_id, j2.qst_item_type_name, t.result_type_id, j3.result_type_name, t.show_unit_name, t.use_state_id, j4.use_state_name
  from wj_qst_item t
  left join jb_worker_lst j0 on j0.worker_id = t.create_by
  left join jb_worker_lst j1 on j1.worker_id = t.modify_by
  left join wj_qst_item_type j2 on j2.qst_item_type_id = t.qst_item_type_id
  left join xm_result_type j3 on j3.result_type_id = t.result_type_id
  left join qt_use_state j4 on j4.use_state_id = t.use_state_id;
