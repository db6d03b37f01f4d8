-- The MES stored procedures that the packing module calls, as PostgreSQL functions.

-- Gives the station the work order's next expanded inner box number that no box has been opened with yet, and opens that box.
create or replace function mes.sppko_getinnerboxno(isstationid integer, iswo varchar, isuserid varchar,
  out osinnerboxno varchar, out osresult varchar) as $$
begin
  select w.innerboxno into osinnerboxno from mes.rt_workorder_innerbox w
   where w.workorder = iswo and not exists (select 1 from mes.rt_packinnerbox p where p.innerboxno = w.innerboxno)
   order by w.innerboxno limit 1;
  if osinnerboxno is null then
    osresult := 'No Inner Box NO. left for Work Order ' || iswo;
    return;
  end if;
  insert into mes.rt_packinnerbox (innerboxno, workorder, stationid, innerboxno_status, create_userid, create_date)
  values (osinnerboxno, iswo, isstationid, 'N', isuserid, localtimestamp(0));
  osresult := 'OK';
end $$ language plpgsql;

-- Records an inner box number for the work order.
create or replace function mes.spmes_expandinnerbox(isworkorder varchar, issn varchar, isuserno varchar,
  out osresult varchar) as $$
begin
  if exists (select 1 from mes.rt_workorder_innerbox where innerboxno = issn) then
    osresult := 'Inner Box NO. Duplicate !! ' || issn;
    return;
  end if;
  insert into mes.rt_workorder_innerbox (innerboxno, workorder, create_userid, create_date)
  values (issn, isworkorder, isuserno, localtimestamp(0));
  osresult := 'OK';
end $$ language plpgsql;

-- Accepts a box that is open for this work order, or opens the number for the station and the work order.
create or replace function mes.sppko_chkinnerboxno(isstationid integer, iswo varchar, isinnerboxno varchar, isuserid varchar,
  out osresult varchar) as $$
declare
  box mes.rt_packinnerbox%rowtype;
begin
  select * into box from mes.rt_packinnerbox where innerboxno = isinnerboxno;
  if not found then
    insert into mes.rt_packinnerbox (innerboxno, workorder, stationid, innerboxno_status, create_userid, create_date)
    values (isinnerboxno, iswo, isstationid, 'N', isuserid, localtimestamp(0));
  elsif box.workorder <> iswo then
    osresult := 'Inner Box NO. belongs to Work Order ' || box.workorder;
    return;
  elsif box.innerboxno_status <> 'N' then
    osresult := 'Inner Box NO. Closed !! ' || isinnerboxno;
    return;
  end if;
  osresult := 'OK';
end $$ language plpgsql;

-- Puts the serial number into the inner box, where both belong to the work order and the box is open and not full.
create or replace function mes.sppko_chkpacksn(isstationid integer, iswo varchar, issn varchar, ispalletno varchar,
  iscartonno varchar, isinnerbox varchar, isuserid varchar, ispackmode varchar, out osresult varchar) as $$
declare
  sn mes.rt_serialnumber%rowtype;
  capa integer;
begin
  select * into sn from mes.rt_serialnumber where serialnumber = issn;
  if not found then
    osresult := 'Serial Number not Found !! ' || issn;
  elsif sn.workorder <> iswo then
    osresult := 'Serial Number belongs to Work Order ' || sn.workorder;
  elsif coalesce(sn.innerboxno, 'N/A') <> 'N/A' then
    osresult := 'Serial Number already packed in Inner Box ' || sn.innerboxno;
  elsif not exists (select 1 from mes.rt_packinnerbox where innerboxno = isinnerbox and workorder = iswo and innerboxno_status = 'N') then
    osresult := 'Inner Box NO. not open for this Work Order !! ' || isinnerbox;
  else
    select s.innerbox_capa into capa from mes.rt_workorder w, entiredba.bs_packspec s
     where w.workorder = iswo and s.packspecid = w.packspecid;
    if (select count(*) from mes.rt_serialnumber where innerboxno = isinnerbox) >= capa then
      osresult := 'Inner Box Full !! ' || isinnerbox;
    else
      update mes.rt_serialnumber set innerboxno = isinnerbox, packed_userid = isuserid, packed_date = localtimestamp(0)
       where serialnumber = issn;
      osresult := 'OK';
    end if;
  end if;
end $$ language plpgsql;
