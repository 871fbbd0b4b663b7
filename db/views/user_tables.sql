-- Oracle's dictionary view of the schema's own tables (names in upper case).
create or replace view user_tables as
select upper(table_name) table_name from information_schema.tables where table_schema = database() and table_type = 'BASE TABLE';
