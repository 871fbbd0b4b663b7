create or replace view v_cx_reg_bar_group_show_lis as
select c.ccode, r.barcode, c.name, s.sex_name, r.reg_age, b.bube_bar bube_code, g.bar_gr_name, tc.tube_clour_type_name,
       rg.com_names, cast(null as varchar2(1)) items, rg.reg_id, rg.reg_bar_gr_id
from cx_reg_bar_group rg
join tj_regist r on r.reg_id = rg.reg_id
join kh_client c on c.cid = r.cid
left join jb_sex_lst s on s.sex_id = c.sex_id
left join cx_bar_group g on g.bar_gr_id = rg.bar_gr_id
left join cx_tube_clour_type tc on tc.tube_clour_type_id = g.tube_clour_type_id
left join cx_blood_bar_bube_bar b on b.reg_id = rg.reg_id and b.blood_bar = rg.reg_bar_gr_id;
