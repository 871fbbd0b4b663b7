create or replace view v_tj_check_in2 as
select c.*, k.pym, timestampdiff(YEAR, k.birthday, c.签到日期) 年龄, k.sex_id, s.sex_name 性别, cl.class_name 等级, i.identity_card 身份证号,
       g.group_name 团体, k.cid
from v_tj_check_in c
join tj_regist r on r.reg_id = c.reg_id
join kh_client k on k.cid = r.cid
left join kh_client_info i on i.cid = k.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
left join ka_client_class cl on cl.client_class_id = k.client_class_id
left join tt_groups g on g.group_id = i.group_id;
