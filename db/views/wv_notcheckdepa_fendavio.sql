create or replace view wv_notcheckdepa_fendavio as
select n.reg_id, n.com_id, w.depa_id, d.depa_name
from wv_not_check_com n
join w_department_power w on w.com_id = n.com_id
join jb_department_lst d on d.depa_id = w.depa_id;
