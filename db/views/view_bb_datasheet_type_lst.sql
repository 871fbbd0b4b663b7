create or replace view view_bb_datasheet_type_lst as
select t.* from bb_datasheet_type_lst t;
