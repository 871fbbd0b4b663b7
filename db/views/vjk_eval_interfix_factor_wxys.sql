-- The evaluation's related factors that are risk factors (危险因素).
create or replace view vjk_eval_interfix_factor_wxys as
select interfix_factor_id, interfix_factor_name from jk_eval_interfix_factor where interfix_factor_type = '危险因素';
