create or replace view v_client_info_query as
select cid, ccode, pym, name, age, birthday, sex_id, sex_name, marriage_type_name, mobile_code phonenumber, identity_card, group_name
from v_client_base_info;
