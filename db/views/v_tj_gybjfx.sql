create or replace view v_tj_gybjfx as
select r.cid, r.barcode, r.reg_id, r.check_times, r.create_time regtime,
       kt.item_id kstypeid, kt.item_name kstypename, kt.place kstype_report_place, k.item_id ksnameid, k.item_name ksname, k.place ks_report_place,
       i.item_id, i.item_name, i.window_place, i.unit, t.check_rusult, t.check_time, t.memo
from tj_check_item t
join tj_regist r on r.reg_id = t.reg_id
join xm_item i on i.item_id = t.item_id
join xm_item k on k.item_id = i.father
join xm_item kt on kt.item_id = k.father;
