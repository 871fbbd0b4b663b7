create or replace view v_account_all_should_pay_2 as
select decode(b.group_id, null, '个检', '团检') 类型, nvl(fg.group_name, g.group_name) 总团体, g.group_name 团体, r.meal_name 套餐名称,
       p.should_pay 收费价格, r.reg_id 登记ID, pt.pay_type_name 收费类型, ci.check_in_date 签到时间
from tj_check_in ci
join tj_regist r on r.reg_id = ci.reg_id
join sf_check_pay p on p.reg_id = r.reg_id
left join sf_pay_type pt on pt.pay_type_id = p.pay_type_id
left join tt_gr_batchl_reg br on br.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id
left join tt_groups g on g.group_id = b.group_id
left join tt_groups fg on fg.group_id = g.father;
