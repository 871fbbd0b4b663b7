create or replace view v_ka_client_yl as
select c.*, k.create_time, (select max(r.card_code) from tj_regist r where r.cid = c.cid) card_code,
       decode((select max(r.print_times) from tj_regist r where r.cid = c.cid), null, '未打印', 0, '未打印', '已打印') isprint
from v_fendavio_client c
join kh_client k on k.cid = c.cid;
