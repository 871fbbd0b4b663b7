create or replace view v_fendavio_kssumquery as
select r.reg_id, r.cid, r.barcode, c.ccode, c.name, c.pym, x.sex_name, r.reg_age, r.create_time reg_date,
       k.item_id ksid, k.item_name ksname, d.sum_content, nvl(d.modify_time, d.create_time) sum_date,
       i.group_id danweiid, b.group_id
from tj_ks_sumary_detail d
join tj_ks_summary s on s.ks_summary_id = d.ks_summary_id
join tj_regist r on r.reg_id = s.reg_id
left join xm_item k on k.item_id = s.item_id
left join kh_client c on c.cid = r.cid
left join jb_sex_lst x on x.sex_id = c.sex_id
left join kh_client_info i on i.cid = r.cid
left join tt_gr_batchl_reg br on br.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id;
