create or replace view v_tj_regist_arrange as
select r.arrange_id, r.reg_id, r.cid, k.name, s.sex_name, r.reg_age, r.card_code, r.check_state_id, cs.check_state_name,
       au.auditing_state_name, g.guide_back_state_name, r.barcode, r.check_times, r.create_time, a.state_time, a.end_time
from tj_regist r
join tj_arrange a on a.arrange_id = r.arrange_id
left join kh_client k on k.cid = r.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
left join tj_check_state cs on cs.check_state_id = r.check_state_id
left join tj_auditing_state au on au.auditing_state_id = r.auditing_state_id
left join tj_guide_b_state g on g.guide_back_state_id = r.guide_b_state_id;
