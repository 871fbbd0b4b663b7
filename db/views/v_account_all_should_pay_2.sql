-- 总团体 is the group's topmost parent (its father followed up while it is a group).
create or replace view v_account_all_should_pay_2 as
with recursive up(group_id, top_id, top_name, father, lvl) as (
  select group_id, group_id, group_name, father, 0 from tt_groups
  union all
  select u.group_id, t.group_id, t.group_name, t.father, u.lvl + 1 from up u join tt_groups t on t.group_id = u.father where u.lvl < 20
)
select decode(b.group_id, null, '个检', '团检') 类型, fg.top_name 总团体, g.group_name 团体, r.meal_name 套餐名称,
       p.should_pay 收费价格, r.reg_id 登记ID, pt.pay_type_name 收费类型, ci.check_in_date 签到时间
from tj_check_in ci
join tj_regist r on r.reg_id = ci.reg_id
join sf_check_pay p on p.reg_id = r.reg_id
left join sf_pay_type pt on pt.pay_type_id = p.pay_type_id
left join tt_gr_batchl_reg br on br.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id
left join tt_groups g on g.group_id = b.group_id
left join (select group_id, top_name from up where not exists (select 1 from tt_groups x where x.group_id = up.father)) fg on fg.group_id = g.group_id;
