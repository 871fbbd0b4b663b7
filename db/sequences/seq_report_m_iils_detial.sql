create sequence seq_report_m_iils_detial start with 1000;
