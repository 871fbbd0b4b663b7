create or replace view wv_depa_dispose_kh_fendavio as
select w.dispose_id, w.reg_id, w.depa_id, d.depa_name, r.barcode, c.name, s.sex_name, g.group_id, w.dispose_num, w.dispose_num "key",
       w.start_wait_time, w.status, decode(w.status, 3, '请进', 4, '检查中', '等待') statname, w.ksname
from w_dispose_num_lst w
join tj_regist r on r.reg_id = w.reg_id
left join kh_client c on c.cid = r.cid
left join jb_sex_lst s on s.sex_id = c.sex_id
left join jb_department_lst d on d.depa_id = w.depa_id
left join (select l.reg_id, max(b.group_id) group_id from tt_gr_batchl_reg l join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id group by l.reg_id) g on g.reg_id = w.reg_id;
