-- The evaluation's related factors that are ways of life (生活方式).
create or replace view vjk_eval_interfix_factor_shfs as
select interfix_factor_id, interfix_factor_name from jk_eval_interfix_factor where interfix_factor_type = '生活方式';
