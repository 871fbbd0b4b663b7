create or replace view v_tj_daychecklst as
select s.reg_id, s.item_id ksnameid, s.create_by, s.modify_by, r.barcode, r.reg_age, c.ccode, c.name, c.sex_name, c.identity_card,
       c.marriage_type_name, c.group_name, c.class_name
from tj_ks_summary s
join tj_regist r on r.reg_id = s.reg_id
join v_client_base_info c on c.cid = r.cid
where nvl(s.modify_time, s.create_time) >= trunc(sysdate);
