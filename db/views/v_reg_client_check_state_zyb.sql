create or replace view v_reg_client_check_state_zyb as
select v.*, (select w.name from wz_zdb w where w.wz_zdflb_id = 10003 and w.wz_zdb_id = z.industrytype) industrytypename,
       (select group_concat(w.name separator ',') from wz_zdb w where find_in_set(w.wz_zdb_id, replace(z.harmfulfactors, ';', ','))) harmfulfactorsname,
       z.result
from v_fendavio_reg_client_check_state v
join kh_client_zyb z on z.regid = v.reg_id;
