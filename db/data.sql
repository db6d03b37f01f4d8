-- Sample data: one packing station and one work order to pack. Loading it again starts over.
truncate mes.rt_packinnerbox, mes.rt_workorder_innerbox, mes.rt_serialnumber, mes.rt_workorder,
  entiredba.bs_station, entiredba.bs_process, entiredba.bs_stage, entiredba.bs_producegroup, entiredba.bs_customer,
  entiredba.bs_partnumber, entiredba.bs_packspec, entiredba.bs_module_cfg, entiredba.bs_codingrule, entiredba.bs_codingrule_detail;

insert into entiredba.bs_stage values (1, 'PK', 'Packing');
insert into entiredba.bs_process values (1, 'PKO', 'Inner Box Packing', 'Packing', 1);
insert into entiredba.bs_producegroup values (1, 'LINE-A');
insert into entiredba.bs_station values (1, 'PKO-A01', 'Packing', 1, 1);
insert into entiredba.bs_module_cfg values
  ('PKO', 'Station Configuration', '1', 'Inner Box Get Number', 'Auto Create'),
  ('PKO', 'Station Configuration', '1', 'Inner Box Label Print Way', 'Printer'),
  ('PMG', 'WO Rule', 'WR-STD', 'Inner Box Coding Rule', 'IB-STD');
insert into entiredba.bs_codingrule values ('IB-STD', 'Inner Box', 'AAYYMMDDSSX', 'IB000000000');
insert into entiredba.bs_codingrule_detail values ('IB-STD', 'Inner Box', 'X:ABC');

insert into entiredba.bs_customer values (1, 'ACME');
insert into entiredba.bs_partnumber values (1, 'PN-1001');
insert into entiredba.bs_packspec values (1, 'PS-3', 3, 12, 48);
insert into mes.rt_workorder values ('WO-0001', 1, 'MODEL-X', 1, 'WR-STD', 1);
insert into mes.rt_serialnumber (serialnumber, workorder) values
  ('SN0001', 'WO-0001'), ('SN0002', 'WO-0001'), ('SN0003', 'WO-0001'), ('SN0004', 'WO-0001'), ('SN0005', 'WO-0001');
