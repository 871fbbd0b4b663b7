create or replace view v_tj_checkin_zj as
select r.reg_id, r.barcode, k.ccode, k.name, s.sex_name, r.reg_age, i.check_in_date,
       cast(null as varchar2(4000)) 待检科室, cast(null as varchar2(4000)) 待检项目
from tj_check_in i
join tj_regist r on r.reg_id = i.reg_id
left join kh_client k on k.cid = r.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
where not exists (select 1 from tj_finish_confirm f where f.reg_id = r.reg_id);
