create or replace view v_jb_fun_ctrl as
select f.fun_ctrl_id, f.function_id, f.ctrl_mdl_id, c.name_on_ctrl, c.ctrl_name, c.father
from jb_fun_ctrl f
join jb_ctrl_model c on c.ctrl_mdl_id = f.ctrl_mdl_id;
