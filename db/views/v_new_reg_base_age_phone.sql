create or replace view v_new_reg_base_age_phone as
select b.*, timestampdiff(YEAR, b.birthday, sysdate) age, b.telephone phone
from v_new_reg_base b;
