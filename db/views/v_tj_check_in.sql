create or replace view v_tj_check_in as
select c.tj_check_in_id, c.reg_id, c.barcode 预约编号, c.check_in_date 签到日期, c.check_in_no 检查序号, c.check_in_sn 体检短号,
       c.check_card, k.ccode 客户编号, k.name 姓名, c.create_by, c.use_state_id
from tj_check_in c
join tj_regist r on r.reg_id = c.reg_id
left join kh_client k on k.cid = r.cid;
