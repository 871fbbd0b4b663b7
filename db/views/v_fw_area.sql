create or replace view v_fw_area as
select a.area_id, a.area_code, a.area_name, a.city_id city_code, a.palce
from fw_kh_area a;
