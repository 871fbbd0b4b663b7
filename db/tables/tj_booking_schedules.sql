create table tj_booking_schedules (
  tj_booking_schedules_id number(10) primary key,
  tt_groups_id number(10),
  gr_batch_id number(10),
  check_date date,
  booked_count number(10),
  day_state number(10)
);
