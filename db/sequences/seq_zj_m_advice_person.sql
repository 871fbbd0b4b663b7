create sequence seq_zj_m_advice_person start with 1000;
