create sequence seq_cx_blood_bar_bube_bar start with 1000;
