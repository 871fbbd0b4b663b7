-- 总团体 is the group's topmost parent (its father followed up while it is a group).
create or replace view v_account_all_should_pay as
with recursive up(group_id, top_id, top_name, father, lvl) as (
  select group_id, group_id, group_name, father, 0 from tt_groups
  union all
  select u.group_id, t.group_id, t.group_name, t.father, u.lvl + 1 from up u join tt_groups t on t.group_id = u.father where u.lvl < 20
)
select decode(b.group_id, null, '个人', '团体') 类型, k.ccode 客户编号, k.name 姓名, sx.sex_name 性别, r.reg_age 年龄, i.identity_card 身份证号,
       i.memo 客户备注, r.memo 登记备注, f.top_name 总团体, f.top_id 总团体id, g.group_name 团体,
       b.grbatch 批次, b.memo 批次备注, r.clerk_name 业务员姓名, r.clerk_code 业务员编号, r.reg_id 登记id, r.barcode 预约编号, r.meal_name 套餐名称,
       cs.check_state_name 体检状态, decode(ci.check_in_date, null, '未签到', '已签到') 签到状态, ci.check_in_date 签到时间, p.create_time 发生时间,
       decode(r.guide_b_state_id, 2, '已回收', '未回收') 指引单状态, p.check_pay_id 收费编号, pt.pay_type_name 收费类型,
       r.book_meal_price 套餐会员价格, r.book_discont_price 项目会员价格, p.should_pay 收费价格, p.has_pay 已收金额,
       decode(r.account_check, 1, '已审核', '未审核') 是否审核, r.account_chk_time 审核时间, decode(r.account_check, 1, w.real_name) 审核人,
       decode(p.account_end, 1, '已结账', '未结账') 结账状态
from sf_check_pay p
join tj_regist r on r.reg_id = p.reg_id
left join kh_client k on k.cid = r.cid
left join kh_client_info i on i.cid = r.cid
left join jb_sex_lst sx on sx.sex_id = k.sex_id
left join tj_check_state cs on cs.check_state_id = r.check_state_id
left join (select reg_id, min(check_in_date) check_in_date from tj_check_in group by reg_id) ci on ci.reg_id = r.reg_id
left join sf_pay_type pt on pt.pay_type_id = p.pay_type_id
left join jb_worker_lst w on w.worker_id = r.modify_by
left join tt_gr_batchl_reg l on l.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id
left join tt_groups g on g.group_id = b.group_id
left join (select group_id, top_id, top_name from up where not exists (select 1 from tt_groups x where x.group_id = up.father)) f on f.group_id = g.group_id;
