create or replace view v_tt_gr_manager as
select m.*, c.name, s.sex_name
from tt_gr_manager m
left join kh_client c on c.cid = m.cid
left join jb_sex_lst s on s.sex_id = c.sex_id;
