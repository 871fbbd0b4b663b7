create or replace view view_bb_datasheet_lst_father as
select t.*, y.datasheet_type_name, y.father
from bb_datasheet_lst t
left join bb_datasheet_type_lst y on y.datasheet_type_id = t.datasheet_type_id;
