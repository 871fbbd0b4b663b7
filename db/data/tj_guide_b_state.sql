-- The guide sheet's states the code sets and names: 1 out (未回收) from registration, 2 taken back (已回收, which
-- QianTaiBF.IsAddandRemoveItem refuses item changes on), 3 made void (作废).
insert into tj_guide_b_state(guide_back_state_id, guide_back_state_name, use_state_id, place, "key", can_del, is_show) values (1, '未回收', 1, 1, 'whs', 0, 1);
insert into tj_guide_b_state(guide_back_state_id, guide_back_state_name, use_state_id, place, "key", can_del, is_show) values (2, '已回收', 1, 2, 'yhs', 0, 1);
insert into tj_guide_b_state(guide_back_state_id, guide_back_state_name, use_state_id, place, "key", can_del, is_show) values (3, '作废', 1, 3, 'zf', 0, 1);
