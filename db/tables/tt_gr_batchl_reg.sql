create table tt_gr_batchl_reg (
  gr_batch_id number(10),
  reg_id number(10),
  modify_by number(10)
);
