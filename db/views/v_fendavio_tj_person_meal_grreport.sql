create or replace view v_fendavio_tj_person_meal_grreport as
select t.* from v_tj_person_meal_for_gp_rpt t;
