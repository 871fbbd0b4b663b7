create or replace view v_tj_person_meal_for_gp_rpt as
select pm.com_id, c.com_name, pm.is_checked, k.item_id kstypeid, k.item_name kstypename, rc.*
from tj_person_meal pm
join tc_com c on c.com_id = pm.com_id
join v_fendavio_reg_client rc on rc.reg_id = pm.reg_id
left join (select d.com_id, min(i.father) ks_id from tc_com_detail d join xm_item i on i.item_id = d.item_id group by d.com_id) ck on ck.com_id = pm.com_id
left join xm_item k on k.item_id = ck.ks_id;
