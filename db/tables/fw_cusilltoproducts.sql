create table fw_cusilltoproducts (
  autoid number(10),
  product_id number(10),
  compore_id number(10) primary key
);
