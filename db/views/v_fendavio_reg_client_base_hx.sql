create or replace view v_fendavio_reg_client_base_hx as
select rc.*, r.meal_name, i.group_id group_id_ss, m.mc_date, rc.marriage_type_name marriage, k.mobile_code mobile,
       nvl((select max(t.content) from kh_client_contact t where t.cid = rc.cid and t.contact_type_id = 1),
           (select max(t.content) from kh_client_contact t where t.cid = rc.cid and t.contact_type_id = 2)) telephone
from v_fendavio_reg_client rc
join tj_regist r on r.reg_id = rc.reg_id
left join kh_client k on k.cid = rc.cid
left join kh_client_info i on i.cid = rc.cid
left join zj_main_check m on m.reg_id = rc.reg_id;
