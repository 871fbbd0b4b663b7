create or replace view v_fendavio_guidenotback as
select r.reg_id, c.ccode, r.barcode, ci.check_in_no, c.name, s.sex_name, i.identity_card, i.group_id dwid, rc.group_id,
       (select max(t.content) from kh_client_contact t where t.cid = c.cid and t.contact_type_id = 1) phone1,
       (select max(t.content) from kh_client_contact t where t.cid = c.cid and t.contact_type_id = 2) phone2,
       r.create_time reg_date
from tj_regist r
join tj_check_in ci on ci.reg_id = r.reg_id
join v_fendavio_reg_client rc on rc.reg_id = r.reg_id
left join kh_client c on c.cid = r.cid
left join kh_client_info i on i.cid = c.cid
left join jb_sex_lst s on s.sex_id = c.sex_id
where nvl(r.guide_b_state_id, 0) not in (2, 3);
