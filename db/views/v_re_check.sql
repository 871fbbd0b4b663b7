create or replace view v_re_check as
select d.main_check_diagnose_id, d.diagnose_result, d.is_countercheck, d.countercheck_days, d.countercheck_content, nvl(d.modify_time, d.create_time) modify_time,
       decode(d.is_inform, 1, '是', '否') is_inform_name, w.real_name worker_name, r.barcode, c.name, c.pym, s.sex_name, r.reg_age,
       (select max(k.content) from kh_client_contact k where k.cid = c.cid and k.contact_type_id = 1) phone1,
       (select max(k.content) from kh_client_contact k where k.cid = c.cid and k.contact_type_id = 2) phone2
from zj_mc_diagnose d
join zj_main_check m on m.mc_id = d.mc_id
join tj_regist r on r.reg_id = m.reg_id
join kh_client c on c.cid = r.cid
left join jb_sex_lst s on s.sex_id = c.sex_id
left join jb_worker_lst w on w.worker_id = nvl(d.modify_by, d.create_by);
