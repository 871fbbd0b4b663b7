create or replace view v_tt_group_batch_sf_pay_detail as
select b.gr_batch_id, b.group_id, b.grbatch, b.place, b.memo, p.gr_pay_id, p.place sf_gr_pay_place, p.should_pay, p.is_pay_all, p.has_pay,
       m.pay_mode_name, d.pay_time, d.bill_code, d.memo sf_gr_pay_detail_memo, d.pay_money, p.memo sf_gr_pay_memo
from tt_gr_batch b
join sf_gr_pay p on p.gr_batch_id = b.gr_batch_id
left join sf_gr_pay_detail d on d.gr_pay_id = p.gr_pay_id
left join sf_pay_mode m on m.pay_mode_id = d.pay_mode_id;
