create sequence seq_cx_bar_rule_type start with 1000;
