create or replace view v_zj_check_main_lw as
select r.cid, m.reg_id, r.barcode, k.item_name ksname, d.item_name, d.check_result, d.advice, m.mc_date reportdate,
       cw.real_name chushen, mw.real_name zhongshen
from zj_mc_detail d
join zj_main_check m on m.mc_id = d.mc_id
join tj_regist r on r.reg_id = m.reg_id
left join xm_item k on k.item_id = d.ksnameid
left join jb_worker_lst cw on cw.worker_id = m.chushen_by
left join jb_worker_lst mw on mw.worker_id = m.modify_by;
