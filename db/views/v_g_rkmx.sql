create or replace view v_g_rkmx as
select r.g_rk_id, r.rkdh, r.shrq, r.je, r.jbr, m.g_rkmx_id, m.wpbh, w.wpmc, m.gg, m.dw dwid, d.name dw, m.dwsl, m.rksl, m.dj,
       m.ghdw, m.yxq, m.rksl * m.dj wpje, m.scph, m.yhr, m.cgr, m.ckid, s.ckmc, m.bz, m.place
from g_rk r
join g_rkmx m on m.g_rk_id = r.g_rk_id
left join g_wp w on w.wpbh = m.wpbh
left join wz_zdb d on d.wz_zdb_id = m.dw
left join g_store s on s.g_store_id = m.ckid;
