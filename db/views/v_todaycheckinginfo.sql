create or replace view v_todaycheckinginfo as
select r.barcode 预约单号, k.name 姓名, s.sex_name 性别, r.reg_age 登记时年龄, i.identity_card 身份证号,
       (select min(c.content) from kh_client_contact c where c.cid = k.cid and c.contact_type_id = 1) 手机,
       cs.check_state_name 体检状态, '已签到' 签到状态, g.guide_back_state_name 指引单状态, ci.check_in_date 签到时间
from tj_check_in ci
join tj_regist r on r.reg_id = ci.reg_id
join kh_client k on k.cid = r.cid
left join kh_client_info i on i.cid = k.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
left join tj_check_state cs on cs.check_state_id = r.check_state_id
left join tj_guide_b_state g on g.guide_back_state_id = r.guide_b_state_id
where r.check_state_id in (3, 27, 28, 32, 33, 34, 35, 36, 37, 44, 46, 47, 50, 51, 52, 54);
