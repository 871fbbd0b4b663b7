create sequence seq_report_m_iils_coms start with 1000;
