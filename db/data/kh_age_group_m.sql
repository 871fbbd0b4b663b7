-- The age bands of the group reports.
insert into kh_age_group_m(age_group_m_id, down, up, place) values (1, 0, 29, 1);
insert into kh_age_group_m(age_group_m_id, down, up, place) values (2, 30, 39, 2);
insert into kh_age_group_m(age_group_m_id, down, up, place) values (3, 40, 49, 3);
insert into kh_age_group_m(age_group_m_id, down, up, place) values (4, 50, 59, 4);
insert into kh_age_group_m(age_group_m_id, down, up, place) values (5, 60, 69, 5);
insert into kh_age_group_m(age_group_m_id, down, up, place) values (6, 70, 120, 6);
