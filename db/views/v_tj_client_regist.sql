create or replace view v_tj_client_regist as
select c.name 姓名, c.sex_name 性别, r.reg_age 年龄, c.class_name 会员等级, c.group_name 单位, r.barcode, r.reg_id, r.cid,
       r.check_state_id, (select decode(count(*), 0, 0, 1) from tj_check_in ci where ci.reg_id = r.reg_id) iscancheck,
       r.guide_b_state_id, c.group_id, r.trade_type_id
from tj_regist r
join v_client_base_info c on c.cid = r.cid;
