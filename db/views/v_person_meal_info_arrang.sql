create or replace view v_person_meal_info_arrang as
select * from v_person_meal_info;
