create or replace view v_dirbill_photo as
select p.photo_id, p.reg_id, p.barcode, p.photo, p.file_name, p.ftpcatalogue, p.ftpuserid, p.ftppassword, p.create_time, p.savetype,
       r.create_time reg_date
from tj_dirbillphoto p
left join tj_regist r on r.reg_id = p.reg_id;
