create sequence seq_zj_m_advice start with 1000;
