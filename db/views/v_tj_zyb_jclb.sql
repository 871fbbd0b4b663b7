create or replace view v_tj_zyb_jclb as
select t.tj_zyb_jclbid, t.jclb_name from tj_zyb_jclb t order by t.place;
