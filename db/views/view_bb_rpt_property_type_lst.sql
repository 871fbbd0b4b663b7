create or replace view view_bb_rpt_property_type_lst as
select t.* from bb_rpt_property_type_lst t;
