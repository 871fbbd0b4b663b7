create or replace view v_fendavio_check_item_state as
select t.check_item_id, t.item_id, i.item_name, t.check_rusult, t.memo, t.result_state, f.check_result_flag_name state, t.is_checked, t.modify_time,
       b.*, b.group_id_ss dwid, nvl2(pg.group_name, pg.group_name || '-', '') || g.group_name group_name_all
from tj_check_item t
join xm_item i on i.item_id = t.item_id
join v_fendavio_reg_client_base_hx b on b.reg_id = t.reg_id
left join xm_check_result_state f on f.check_result_flag_id = t.check_result_flag_id
left join tt_groups g on g.group_id = b.group_id
left join tt_groups pg on pg.group_id = g.father;
