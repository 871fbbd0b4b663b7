create or replace view v_hand_for_log as
select * from v_hand;
