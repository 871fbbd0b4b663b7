create or replace view v_fendavio_todayqiandao as
select r.reg_id, r.barcode, c.ccode, c.name, ci.check_in_no, ci.check_in_date
from tj_check_in ci
join tj_regist r on r.reg_id = ci.reg_id
left join kh_client c on c.cid = r.cid
where ci.check_in_date >= trunc(sysdate);
