create or replace view v_person_meal_info as
select pm.reg_id, pm.com_id, pm.com_name, pm.memo, pm.is_checked, pm.is_checked_china, pm.barcode, pm.barcode xc_barcode,
       c.name, s.sex_name, k.class_name, rc.reg_check_time, rc.group_id, g.group_name, g.group_name curr_groupname
from v_tj_person_meal pm
left join v_fendavio_reg_client rc on rc.reg_id = pm.reg_id
left join kh_client c on c.cid = pm.cid
left join jb_sex_lst s on s.sex_id = c.sex_id
left join ka_client_class k on k.client_class_id = c.client_class_id
left join tt_groups g on g.group_id = rc.group_id;
