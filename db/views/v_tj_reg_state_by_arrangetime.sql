create or replace view v_tj_reg_state_by_arrangetime as
select r.reg_id, r.barcode, r.reg_age, r.card_code, k.ccode, k.name, s.sex_name, g.group_name, au.auditing_state_name, st.check_state_name,
       a.state_time, a.end_time
from tj_regist r
join tj_arrange a on a.arrange_id = r.arrange_id
join kh_client k on k.cid = r.cid
left join kh_client_info i on i.cid = r.cid
left join tt_groups g on g.group_id = i.group_id
left join jb_sex_lst s on s.sex_id = k.sex_id
left join tj_auditing_state au on au.auditing_state_id = r.auditing_state_id
left join tj_check_state st on st.check_state_id = r.check_state_id;
