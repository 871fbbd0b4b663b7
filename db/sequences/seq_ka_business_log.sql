create sequence seq_ka_business_log start with 1000;
