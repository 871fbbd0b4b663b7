create or replace view v_new_reg_base as
select rc.*, r.meal_name, cs.check_state_name,
       ps.print_state_name, au.auditing_state_name, br.gr_batch_id,
       (select min(c.content) from kh_client_contact c where c.cid = rc.cid and c.contact_type_id = 1) telephone,
       (select max(m.mc_date) from zj_main_check m where m.reg_id = rc.reg_id) mc_date
from v_fendavio_reg_client rc
join tj_regist r on r.reg_id = rc.reg_id
left join tj_check_state cs on cs.check_state_id = r.check_state_id
left join tj_print_state ps on ps.print_state_id = r.print_state_id
left join tj_auditing_state au on au.auditing_state_id = r.auditing_state_id
left join tt_gr_batchl_reg br on br.reg_id = rc.reg_id;
