create or replace view v_tj_person_meal_tjbg as
select t.* from v_tj_person_meal t;
