create or replace view v_ka_query_all_manager_detial as
select t.card_id, t.card_code, t.name, d.card_type_name katype, l.money, decode(l.memo, '1', '初始金额', '2', '充值', '3', '扣费', '4', '清卡') memo,
       l.reg_id, l.ip, l.create_by, w.real_name, l.create_time
from ka_card t
join ka_business_log l on l.card_id = t.card_id
left join ka_card_type_detail d on d.card_type_detail_id = t.card_type_detail_id
left join jb_worker_lst w on w.worker_id = l.create_by;
