insert into tj_auditing_state(auditing_state_id, auditing_state_name, use_state_id, place, pym, "key", can_del, is_show) values (1, '未审核', 1, 1, 'wsh', 'wsh', 0, 1);
insert into tj_auditing_state(auditing_state_id, auditing_state_name, use_state_id, place, pym, "key", can_del, is_show) values (2, '审核', 1, 2, 'sh', 'sh', 0, 1);
