create sequence seq_tc_meal_type start with 1000;
