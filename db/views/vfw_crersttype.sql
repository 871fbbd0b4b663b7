create or replace view vfw_crersttype as
select b.body_id, t.autodelrcdnums, t.condfidbarcode, t.condfidcid, t.condfidempcode, t.condfidgrpcode, t.creresttype_id, t.creresttype_name, t.crerstfidname, t.decondfield, t.defaultsplit, t.dllname, t.extendfid1, t.extendfid2, t.extendfid3, t.extendfid4, t.functionname, t.isusereflect, t.parameter1, t.parameter2, t.parameter3, t.parameter4, t.selectfid1, t.selectfid2, t.selectfid3, t.selectfid4, t.typetoviewname
  from fw_crersttype t
  join fw_bodytocrersttype b on b.creresttype_id = t.creresttype_id;
