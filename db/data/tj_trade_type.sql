-- The trade type the registrations and groups take by default (InBF gives its groups trade type 1).
insert into tj_trade_type(trade_type_id, trade_type_name, use_state_id, place, pym, "key", can_del, is_show) values (1, '健康体检', 1, 1, 'JKTJ', 'JKTJ', 0, 1);
