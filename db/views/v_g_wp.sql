create or replace view v_g_wp as
select a.g_wp_id, a.wpbh, a.wpmc, a.jhj, a.chj, a.gg, a.dwsl, a.wpph, a.wpyxq, a.zdkc, a.dqkc, a.place,
       a.wpdw wpdwid, d.name wpdw, a.wpxdw wpxdwid, x.name wpxdw
from g_wp a
left join wz_zdb d on d.wz_zdb_id = a.wpdw
left join wz_zdb x on x.wz_zdb_id = a.wpxdw;
