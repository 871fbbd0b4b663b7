create or replace view v_sf_group_pay_detail as
select d.group_pay_id, d.check_pay_id, v.barcode, v.name, v.sex_name, c.should_pay, c.has_pay
from sf_group_pay_detail d
join sf_check_pay c on c.check_pay_id = d.check_pay_id
left join v_reg_client v on v.reg_id = c.reg_id;
