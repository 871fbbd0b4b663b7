create sequence seq_zj_m_advice_zyb start with 1000;
