create or replace view wv_depa_dispose_kh_union as
select * from wv_depa_dispose_kh_fendavio
union all
select * from wv_depa_dispose_kh_dlw;
