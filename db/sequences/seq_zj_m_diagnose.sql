create sequence seq_zj_m_diagnose start with 1000;
