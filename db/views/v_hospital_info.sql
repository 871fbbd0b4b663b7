create or replace view v_hospital_info as
select h.hospital_id, h.hospital_name, h.pym, h.address, c.city_code, c.city_name, a.area_name, a.area_code, c.city_id, h.area_id,
       h.tjphone, h.zjphone, h.healphone, h.fax, h.memo
from kh_hospital h
left join kh_area a on a.area_id = h.area_id
left join kh_city c on c.city_id = a.city_id;
