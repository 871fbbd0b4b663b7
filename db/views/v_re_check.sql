create or replace view v_re_check as
select dg.main_check_diagnose_id, dg.diagnose_result, dg.countercheck_content, dg.countercheck_days, dg.is_countercheck, dg.is_inform,
       decode(dg.is_inform, 1, '已通知', '未通知') is_inform_name, dg.create_time modify_time, w.real_name worker_name,
       r.reg_id, r.barcode, r.reg_age, k.name, k.pym, s.sex_name,
       (select max(c.content) from kh_client_contact c where c.cid = r.cid and c.contact_type_id = 2) phone1,
       (select max(c.content) from kh_client_contact c where c.cid = r.cid and c.contact_type_id = 1) phone2
from zj_mc_diagnose dg
join zj_main_check m on m.mc_id = dg.mc_id
join tj_regist r on r.reg_id = m.reg_id
left join kh_client k on k.cid = r.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
left join jb_worker_lst w on w.worker_id = dg.create_by;
