create table ka_score_discount (
  score_discount_id number(10) primary key,
  down number(10),
  up number(10),
  discount number(12,2)
);
