-- A questionnaire's questions with their page (class), group type, answer mode and the answers one may choose.
create or replace view v_jk_eval_qst_sub as
select s.eval_qst_id, s.per_sortcls_id, s.qst_subject_id, s.qst_subject_name, s.qst_subject_name qst_subject_body, s.subject_cls_id, c.subject_cls_name,
       s.acs_mod_type_id, a.acs_mod_type_name, s.ismust, m.mayselect_id, m.answer_body, s.eval_subgrptyp_id, g.eval_subgrptyp_name,
       g.subgrptyp_style, g.subgrptyp_width, g.subgrptyp_height, s.fw_up, s.fw_down, s.extend1, s.place qst_subject_place,
       c.place sub_cls_place, g.place subgrouptype_place
  from jk_ill_eval_qst_sub s
  left join jk_ill_eval_qst_sub_cls c on c.subject_cls_id = s.subject_cls_id
  left join jk_eval_subgrouptype g on g.eval_subgrptyp_id = s.eval_subgrptyp_id
  left join jk_acs_mod_type a on a.acs_mod_type_id = s.acs_mod_type_id
  left join jk_qst_sub_mayselect m on m.qst_subject_id = s.qst_subject_id;
