create or replace view v_tj_zyb_whystype as
select t.*, t.tj_zyb_whystype_id 序号, t.whystype_name 类型名称, t.place 排序位置
from tj_zyb_whystype t;
