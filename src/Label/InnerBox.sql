select innerboxno, workorder from mes.rt_packinnerbox where innerboxno = :ID
[SQL]
select serialnumber from mes.rt_serialnumber where innerboxno = :ID order by serialnumber
