create sequence seq_wz_hy_mcjlb start with 1000;
