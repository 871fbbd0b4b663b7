create sequence seq_w_department_power start with 1000;
