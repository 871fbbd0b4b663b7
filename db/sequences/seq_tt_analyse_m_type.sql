create sequence seq_tt_analyse_m_type start with 1000;
