create or replace view v_fendavio_card_client as
select distinct c.cid, c.name, c.sex_id, c.sex_name, c.birthday, c.identity_card, c.class_name, c.nation_type_name, c.marriage_type_name, c.address,
       r.card_code
from v_fendavio_client c
join tj_regist r on r.cid = c.cid
where r.card_code is not null;
