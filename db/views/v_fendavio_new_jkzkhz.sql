create or replace view v_fendavio_new_jkzkhz as
select d.*, (select min(a.age_group_m_id) from kh_age_group_m a where d.reg_age between a.down and a.up) age_id
from v_fendavio_jkzkhz d;
