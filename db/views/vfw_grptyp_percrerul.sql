create or replace view vfw_grptyp_percrerul as
select t.grouptype_id, j0.grouptype_name, t.gtype_pcrule_id, t.percrerule_id, j1.rulename
  from fw_grptyp_percrerul t
  left join fw_grouptype j0 on j0.grouptype_id = t.grouptype_id
  left join fw_perscreaterule j1 on j1.percrerule_id = t.percrerule_id;
