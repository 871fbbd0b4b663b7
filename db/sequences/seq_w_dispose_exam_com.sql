create sequence seq_w_dispose_exam_com start with 1000;
