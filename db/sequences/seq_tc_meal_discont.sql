create sequence seq_tc_meal_discont start with 1000;
