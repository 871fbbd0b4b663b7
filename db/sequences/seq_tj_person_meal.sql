create sequence seq_tj_person_meal start with 1000;
