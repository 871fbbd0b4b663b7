create or replace view v_fendavio_print_query_all_nopaper as
select c.cid, r.reg_id, g.group_name group_names, ci.check_in_no, r.barcode, c.name, s.sex_name, r.reg_age,
       (select max(ct.content) from kh_client_contact ct where ct.cid = c.cid and ct.contact_type_id = 2) phone,
       info.identity_card,
       (select min(t.time) from tj_reg_time t where t.reg_id = r.reg_id and t.check_state_id = 3) checkdate,
       m.mc_date zjdate, cs.check_state_name, ps.print_state_name, cast(null as date) printtime,
       b.group_id, c.ccode, info.address, r.create_time regdate, r.clerk_code, r.clerk_name,
       cast(null as varchar2(50)) report_collection_method_name, r.trade_type_id, tt.trade_type_name,
       m.main_check_state_id main_check_state, c.client_class_id
from tj_regist r
join kh_client c on c.cid = r.cid
left join kh_client_info info on info.cid = c.cid
left join jb_sex_lst s on s.sex_id = c.sex_id
left join tj_check_in ci on ci.reg_id = r.reg_id
left join tj_check_state cs on cs.check_state_id = r.check_state_id
left join tj_print_state ps on ps.print_state_id = r.print_state_id
left join tj_trade_type tt on tt.trade_type_id = r.trade_type_id
left join zj_main_check m on m.reg_id = r.reg_id
left join tt_gr_batchl_reg br on br.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id
left join tt_groups g on g.group_id = b.group_id;
