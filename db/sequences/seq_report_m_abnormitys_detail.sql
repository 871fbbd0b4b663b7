create sequence seq_report_m_abnormitys_detail start with 1000;
