create or replace view v_ka_query_all as
select t.card_id, t.card_code, t.name, t.card_state, u.use_state_name state, d.card_type_name katype, t.money, t.real_money,
       (select sum(l.money) from ka_business_log l where l.card_id = t.card_id) nowmoney, t.pov_down, t.pov_up, t.address, t.memo,
       t.create_by, c.real_name kcjr, t.create_time, t.modify_by, m.real_name lkr
from ka_card t
left join ka_card_type_detail d on d.card_type_detail_id = t.card_type_detail_id
left join qt_use_state u on u.use_state_id = t.card_state
left join jb_worker_lst c on c.worker_id = t.create_by
left join jb_worker_lst m on m.worker_id = t.modify_by;
