-- The hospital itself: card receipts print its logo (hospital 1).
insert into kh_hospital(hospital_id, hospital_code, hospital_name, pym, logo) values (1, '0001', '体检中心', 'TJZX', 0x89504E47);
