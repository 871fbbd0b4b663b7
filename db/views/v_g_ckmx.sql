create or replace view v_g_ckmx as
select c.g_ck_id, c.cklx cklxid, t.name cklx, c.ysdh, c.je, c.jbr, c.lqr, c.ckrq, c.lybm, m.g_ckmx_id, m.wpbh, w.wpmc, m.gg,
       m.dw dwid, d.name dw, m.dwsl, m.ckid, s.ckmc, m.cksl, m.scph, m.bz, m.place
from g_ck c
join g_ckmx m on m.g_ck_id = c.g_ck_id
left join g_wp w on w.wpbh = m.wpbh
left join wz_zdb t on t.wz_zdb_id = c.cklx
left join wz_zdb d on d.wz_zdb_id = m.dw
left join g_store s on s.g_store_id = m.ckid;
