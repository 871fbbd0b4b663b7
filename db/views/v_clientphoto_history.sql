create or replace view v_clientphoto_history as
select p.photo_id, p.reg_id, r.cid, r.barcode, w.real_name worker_name, p.createtime, p.photo, p.file_name, p.pacs_hit,
       p.ftpuserid, p.ftppassword, p.imagesavetype, p.imagetype
from tj_clientphoto p
join tj_regist r on r.reg_id = p.reg_id
left join jb_worker_lst w on w.worker_id = p.create_by;
