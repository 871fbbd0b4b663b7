create table w_email_lst (
  activity_id number(10) primary key,
  submitted_by varchar2(100),
  direction_code number(10),
  category varchar2(100),
  subcategory varchar2(100),
  sender varchar2(100),
  to_recipients varchar2(500),
  delivery_receipt_requested number(10),
  read_receipt_requested number(10),
  delivery_attempts number(10),
  mime_type varchar2(100),
  compressed number(10),
  tracking_token number(10),
  notifications varchar2(2000)
);
