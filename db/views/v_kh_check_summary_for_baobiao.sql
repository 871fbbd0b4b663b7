create or replace view v_kh_check_summary_for_baobiao as
select s.ks_summary_id, s.reg_id, s.item_id ksnameid, k.item_name ksname, k.father kstypeid, k.report_place ksreport_place, k.pro_name
from tj_ks_summary s
join xm_item k on k.item_id = s.item_id;
