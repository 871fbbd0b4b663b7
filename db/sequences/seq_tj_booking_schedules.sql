create sequence seq_tj_booking_schedules start with 1000;
