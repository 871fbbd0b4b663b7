create or replace view v_tj_reg_state_by_arrangetime as
select a.*, c.ccode, c.group_name
from v_tj_regist_arrange a
left join v_client_base_info c on c.cid = a.cid;
