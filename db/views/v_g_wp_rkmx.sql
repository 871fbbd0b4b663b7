-- A consumable with its stock-in lines. syl here is the amount of the line used (使用量), in small
-- units: the line's amount times dwsl less what is left of it (g_rkmx.syl, 剩余量), as the
-- consumable-use report reads it.
create or replace view v_g_wp_rkmx as
select a.g_wp_id, a.wpbh, a.wpmc, a.wpsylb wpsylbid, s.name wpsylb, a.gg, a.jhj, a.chj, a.wpdw wpdwid, d.name wpdw,
       m.scph wpph, a.syyq syyqid, y.name syyq, a.scqy, a.zdkc, a.dqkc, a.zdlyl, a.xhgzr, a.place, a.dwsl,
       m.rksl, m.rksl * a.dwsl - m.syl syl, m.ckid, r.shrq
from g_wp a
join g_rkmx m on m.wpbh = a.wpbh
join g_rk r on r.g_rk_id = m.g_rk_id
left join wz_zdb s on s.wz_zdb_id = a.wpsylb
left join wz_zdb d on d.wz_zdb_id = a.wpdw
left join wz_zdb y on y.wz_zdb_id = a.syyq;
