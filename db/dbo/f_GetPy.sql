-- Schema dbo's f_GetPy(text) that ChineseConvertToSpell asks: the pinyin initials of a text, handed on to f_pym of
-- the database loaded with it. The schema is created when missing and kept across loads.
create database if not exists dbo character set utf8mb4;
execute immediate concat('CREATE OR REPLACE FUNCTION dbo.f_GetPy(p_text VARCHAR2) RETURN VARCHAR2 AS BEGIN RETURN ', database(), '.f_pym(p_text); END');
