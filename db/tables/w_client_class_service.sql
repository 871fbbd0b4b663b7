create table w_client_class_service (
  client_class_id number(10),
  service_id number(10)
);
