create or replace view v_tj_gr_reg_item_count_lw as
select m.table_record_id, m.pay_type_name, m.reg_id, c.com_id, c.com_name
from v_account_group_md m
join tj_person_meal t on t.reg_id = m.reg_id
join tc_com c on c.com_id = t.com_id;
