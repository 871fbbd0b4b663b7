create or replace view v_ex_paijian as
select t.*, t.not_include1 not1, t.not_include2 not2, t.not_include3 not3, t.not_include4 not4, t.not_include5 not5,
       t.not_include6 not6, t.not_include7 not7, t.not_include8 not8, t.not_include9 not9, t.not_include10 not10
from ex_paijian t;
