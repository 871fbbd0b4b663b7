create or replace view wv_depa_dispose_kh as
select reg_id, depa_id, depa_name, dispose_num, status from wv_depa_dispose_kh_union;
