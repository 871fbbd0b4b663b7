create or replace view v_tj_kh_reg_time as
select r.reg_id, c.name, c.sex_name, c.identity_card, r.create_time, r.reg_age age, r.barcode, s.check_state_name, c.marriage_type_name,
       c.country_type_name, c.nation_type_name, c.address, r.auditing_state_id, r.check_state_id, r.cid
from tj_regist r
join v_fendavio_client c on c.cid = r.cid
left join tj_check_state s on s.check_state_id = r.check_state_id;
