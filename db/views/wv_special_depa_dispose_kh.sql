create or replace view wv_special_depa_dispose_kh as
select w.reg_id, w.depa_id, d.depa_name, w.dispose_num queue_num, w.status,
       (select count(*) from w_special_dispose_num_lst o where o.depa_id = w.depa_id and o.status < 9 and o.dispose_num <= w.dispose_num) dispose_num
from w_special_dispose_num_lst w
left join jb_department_lst d on d.depa_id = w.depa_id;
