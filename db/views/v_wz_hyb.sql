create or replace view v_wz_hyb as
select t.*, timestampdiff(year, t.birthday, sysdate) age
from wz_hyb t;
