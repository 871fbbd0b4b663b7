create or replace view v_ex_supply as
select s.*, decode(s.supply_state, 1, '未检', '去体检') supply_state_cha, v.barcode, v.reg_age, v.ccode, v.name, v.sex_name, v.identity_card,
       v.dwid, v.group_id, v.clerk_name ywy, (select max(check_in_no) from tj_check_in i where i.reg_id = s.reg_id) check_in_no,
       (select max(content) from kh_client_contact k where k.cid = v.cid and k.contact_type_id = 1) phone1,
       (select max(content) from kh_client_contact k where k.cid = v.cid and k.contact_type_id = 2) phone2
from ex_supply s
left join v_reg_client v on v.reg_id = s.reg_id;
