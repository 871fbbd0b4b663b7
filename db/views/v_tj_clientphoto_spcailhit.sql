create or replace view v_tj_clientphoto_spcailhit as
select t.*, t.photo_id client_photo_id
from tj_clientphoto t;
