create or replace view v_fendavio_tj_check_items_ksgzlmx as
select v.*, s.sex_name
from v_fendavio_tj_check_items v
left join kh_client k on k.cid = v.cid
left join jb_sex_lst s on s.sex_id = k.sex_id;
