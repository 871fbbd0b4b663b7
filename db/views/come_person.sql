-- The examinees of a ranking's range (NewIllPaiMin, NewYiChangPaiPing): a work table that each session empties,
-- fills and reads for itself, as Oracle's global temporary table keeps its rows. MariaDB has no such table, so a
-- session sees, writes and deletes here only its own rows of come_person_rows.
create or replace view come_person as
select reg_id from come_person_rows where session_id = connection_id();
