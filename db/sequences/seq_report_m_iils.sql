create sequence seq_report_m_iils start with 1000;
