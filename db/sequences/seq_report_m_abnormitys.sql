create sequence seq_report_m_abnormitys start with 1000;
