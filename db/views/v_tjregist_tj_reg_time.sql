create or replace view v_tjregist_tj_reg_time as
select k.cid, k.ccode, k.name, r.reg_id, r.reg_age, s.sex_name, st.check_state_name, t.time, w.worker_name, w.real_name,
       r.barcode, r.card_code, r.check_times, r.create_time, t.check_state_id, g.group_name,
       (select max(c.check_in_no) from tj_check_in c where c.reg_id = r.reg_id) check_in_no
from tj_reg_time t
join tj_regist r on r.reg_id = t.reg_id
left join kh_client k on k.cid = r.cid
left join kh_client_info i on i.cid = r.cid
left join tt_groups g on g.group_id = i.group_id
left join jb_sex_lst s on s.sex_id = k.sex_id
left join tj_check_state st on st.check_state_id = t.check_state_id
left join jb_worker_lst w on w.worker_id = t.create_by;
