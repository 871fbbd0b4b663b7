create or replace view v_groupbatchisexitsclient as
select ccode, name, identity_card, group_id, gr_batch_id from v_tt_gr_batch_regist_client;
