-- The tables and columns of the MES database that the packing module reads and writes.
create schema mes;
create schema entiredba;

create table entiredba.bs_stage (stageid integer primary key, stage_code varchar(20), stage_name varchar(50));
create table entiredba.bs_process (processid integer primary key, process_code varchar(20), process_name varchar(50),
  process_type varchar(20), stageid integer references entiredba.bs_stage);
create table entiredba.bs_producegroup (producegroupid integer primary key, producegroup varchar(50));
create table entiredba.bs_station (stationid integer primary key, station_name varchar(50), station_type varchar(20),
  producegroupid integer references entiredba.bs_producegroup, processid integer references entiredba.bs_process);
create table entiredba.bs_customer (customerid integer primary key, short_name varchar(20));
create table entiredba.bs_partnumber (partid integer primary key, part_number varchar(50));
create table entiredba.bs_packspec (packspecid integer primary key, pack_spec varchar(50),
  innerbox_capa integer, carton_capa integer, pallet_capa integer);
create table entiredba.bs_module_cfg (module_name varchar(20), param_type varchar(50), param_name varchar(50),
  param_subitem varchar(50), param_value varchar(100));
create table entiredba.bs_codingrule (rule_name varchar(50), rule_type varchar(20), coding_string varchar(50),
  default_string varchar(50), primary key (rule_name, rule_type));
create table entiredba.bs_codingrule_detail (rule_name varchar(50), rule_type varchar(20), userdefine_code varchar(100));

create table mes.rt_workorder (workorder varchar(30) primary key, partid integer references entiredba.bs_partnumber,
  model_name varchar(50), customerid integer, workorder_rule varchar(50), packspecid integer);
create table mes.rt_serialnumber (serialnumber varchar(50) primary key, workorder varchar(30) references mes.rt_workorder,
  innerboxno varchar(50), packed_userid varchar(20), packed_date timestamp);
create table mes.rt_workorder_innerbox (innerboxno varchar(50) primary key, workorder varchar(30) references mes.rt_workorder,
  create_userid varchar(20), create_date timestamp);
create table mes.rt_packinnerbox (innerboxno varchar(50) primary key, workorder varchar(30) references mes.rt_workorder,
  stationid integer, innerboxno_status char(1), create_userid varchar(20), create_date timestamp,
  closed_type varchar(20), closed_date timestamp);
