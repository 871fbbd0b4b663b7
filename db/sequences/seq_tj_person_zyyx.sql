create sequence seq_tj_person_zyyx start with 1000;
