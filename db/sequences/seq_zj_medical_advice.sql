create sequence seq_zj_medical_advice start with 1000;
