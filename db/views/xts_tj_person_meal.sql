create or replace view xts_tj_person_meal as
select p.reg_id, r.reg_age, k.sex_id, p.com_id
from tj_person_meal p
join tj_regist r on r.reg_id = p.reg_id
join kh_client k on k.cid = r.cid;
