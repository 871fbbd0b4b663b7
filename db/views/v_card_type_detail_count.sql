create or replace view v_card_type_detail_count as
select t.*, u.use_state_name, (select count(*) from ka_card k where k.card_type_detail_id = t.card_type_detail_id) card_count
from ka_card_type_detail t
left join qt_use_state u on u.use_state_id = t.use_state_id;
