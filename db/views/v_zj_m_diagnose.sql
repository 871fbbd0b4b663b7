create or replace view v_zj_m_diagnose as
select d.*, decode(d.is_countercheck, 1, '是', '否') is_countercheckname
from zj_m_diagnose d;
