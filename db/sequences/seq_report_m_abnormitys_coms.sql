create sequence seq_report_m_abnormitys_coms start with 1000;
