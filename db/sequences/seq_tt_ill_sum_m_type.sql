create sequence seq_tt_ill_sum_m_type start with 1000;
