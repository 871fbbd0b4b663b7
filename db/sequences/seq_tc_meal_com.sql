create sequence seq_tc_meal_com start with 1000;
