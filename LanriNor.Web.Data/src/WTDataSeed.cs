using System;
using System.Linq;

namespace LanriNor.Data;

/// <summary>
/// The plainest working data for an empty tool database: lookup rows, an admin user whose role
/// holds every right, a site with its cost centres, class groups, parts, tools and a tool list,
/// a tool crib, a tool cart and a machine location with places, a job master, a job and tool
/// duplos.
/// </summary>
public static class WTDataSeed
{
    public const string AdminName = "admin";

    /// <summary>
    /// Seeds once: does nothing when the database already has a user. passwordHash takes (user
    /// id, user name, password) and gives the stored hash, as the login computes it. Returns the
    /// admin role's id, or null when nothing was seeded.
    /// </summary>
    public static int? Seed(WTDataContext db, Func<string, string, string, string> passwordHash, string adminPassword)
    {
        if (db.AppUsers.Any())
            return null;

        var now = DateTime.Now;

        // Lookup rows the required foreign keys below point at.
        db.AccountTypes.AddRange(
            new AccountTypes { Nr = 1, Caption = "Stock" },
            new AccountTypes { Nr = 2, Caption = "Availability" },
            new AccountTypes { Nr = 3, Caption = "Orders" },
            new AccountTypes { Nr = 4, Caption = "Inflow" },
            new AccountTypes { Nr = 5, Caption = "Outflow" });
        var actionTypes = new[] { "Issue", "Return", "Purchase", "Receive", "IncreaseInventory", "ReduceInventory",
            "Cancel", "Extra", "Transfer", "Pass", "Scrap", "ExternalService" };
        for (var i = 0; i < actionTypes.Length; i++)
            db.ActionTypes.Add(new ActionTypes { Nr = i + 1, Caption = actionTypes[i] });
        db.TypeOfAssemblyState.Add(new TypeOfAssemblyState { Id = 0, Caption = "Assembled" });
        db.TypeOfMatchMode.Add(new TypeOfMatchMode { Id = 0, Caption = "None" });
        db.TypeOfRotation.Add(new TypeOfRotation { Id = 0, Caption = "Right" });
        // A part's form starts at wear-part type 0 (PartCuo.defaultValue) and does not ask for one.
        db.TypeOfWearPart.AddRange(
            new TypeOfWearPart { Id = 0, Caption = "None" },
            new TypeOfWearPart { Id = 1, Caption = "Consumable" },
            new TypeOfWearPart { Id = 2, Caption = "Return" },
            new TypeOfWearPart { Id = 3, Caption = "Inspect" });
        foreach (var jobType in Enum.GetValues<LanriNor.Share.Process.JTNrEnum>())
            db.TypeOfJobMaster.Add(new TypeOfJobMaster { Id = (short)jobType, Caption = jobType.ToString() });
        // A booking's state: none (an inventory increase keeps the state it was booked with),
        // done, planned (on a purchase order), active (an open shopping item).
        db.TypeOfLogisticsState.AddRange(
            new TypeOfLogisticsState { Id = -1, Caption = "None" },
            new TypeOfLogisticsState { Id = 0, Caption = "Done" },
            new TypeOfLogisticsState { Id = 1, Caption = "Planned" },
            new TypeOfLogisticsState { Id = 2, Caption = "Active" });
        for (var s = 0; s <= 80; s += 10)
            db.JobStatus.Add(new JobStatus { Id = s, Caption = "S" + s.ToString("00") });
        // The client picks job locations of type 6 and tool carts of type 3, and books a tool
        // cart on its availability account, any other location on its stock account.
        var storageType = new LocationTypes { LocationTypeId = 1, Name = "Tool crib" };
        var cartType = new LocationTypes { LocationTypeId = 3, Name = "Tool cart" };
        var machineType = new LocationTypes { LocationTypeId = 6, Name = "Machine" };
        db.LocationTypes.AddRange(storageType, cartType, machineType);
        var owner = new Owner { Nr = 0, Description = "Own parts", Currency = "EUR" };
        var mask = new Masks { Nr = 1, Code = "STD", Text = "Standard" };
        db.Owner.Add(owner);
        db.Masks.Add(mask);
        // The mask a tool gets when the editor sends none.
        db.Masks.Add(new Masks { Nr = 0, Code = "", Text = "None" });

        // The admin: one role linked to every right, each stored under the name rights are
        // matched by, and to the site below.
        var rights = Enum.GetValues<LanriNor.Share.SystemRight>().Distinct()
            .Select(r => LanriNor.Share.Account.RightsUtil.storedName(r))
            .Select(n => new AppUserRights { Name = n, Description = n }).ToList();
        db.AppUserRights.AddRange(rights);
        var adminRole = new AppUserRoles { UserRole = "Administrators" };
        foreach (var right in rights)
            adminRole.AppRoleRightLinks.Add(new AppRoleRightLinks { AppRight = right });
        var admin = new AppUsers { Name = AdminName, Phash = "" };
        admin.AppUserRoleLinks.Add(new AppUserRoleLinks { UserRole = adminRole });
        db.AppUsers.Add(admin);

        var site = new Sites { Name = "Main site" };
        site.SiteUserRoleLinks.Add(new SiteUserRoleLinks { UserRole = adminRole });
        db.Sites.Add(site);
        // One cost centre of each account type at the site; issues go from stock to availability
        // (the server books an issue from inventory into production only).
        var accounts = new[] { "Stock", "Availability", "Orders", "Inflow", "Outflow" }
            .Select((caption, i) => new Accounts { AccountTypeNr = i + 1, Caption = caption, SiteNrNavigation = site }).ToArray();
        db.Accounts.AddRange(accounts);
        db.RoleActionAccounts.Add(new RoleActionAccounts
        {
            ActionTypeNr = 1, UserRole = adminRole, Caption = "Issue",
            AccountNrFromNavigation = accounts[0], AccountNrToNavigation = accounts[1]
        });

        // A material class (standard, material groups) for the cutting data.
        var matGroup1 = new MatGroups1 { Pos = 1, Description = "Steel", StandardNrNavigation = new Standards { Name = "ISO" } };
        var matGroup2 = new MatGroups2 { Pos = 1, Description = "Unalloyed steel", MatGroup1NrNavigation = matGroup1 };
        db.MatClasses.Add(new MatClasses { Pos = 1, Description = "C45", Quality = "P1", Dmc = "", MatGroup2NrNavigation = matGroup2 });

        // Class groups, parts (each with a unit number a scanner finds it by, 100 + its number)
        // and tools built from them.
        var group1 = new ClassGroups1 { Name = "Milling" };
        var group2 = new ClassGroups2 { Name = "End mills", ClassGroup1NrNavigation = group1 };
        var toolClass = new Classes { Name = "Solid carbide end mill", ClassGroup2NrNavigation = group2 };
        db.Classes.Add(toolClass);
        var partGroup = new Groups { OwnerNrNavigation = owner, Nr = 1, Pos = 1, Name1 = "Tooling", Active = true };
        Parts Part(short nr, string descript, bool cutter, bool adapter, float dmc) => new Parts
        {
            OwnerNrNavigation = owner, Nr = nr, Group = partGroup, MaskNrNavigation = mask, WearPart = 1,
            Mid = "P" + nr.ToString("000"), Unr = 100 + nr, Descript = descript, Cutter = cutter, Adapter = adapter, Dmc = dmc, Uactiv = true, Gdate = now
        };
        var holder = Part(1, "Shrink chuck HSK63 D10", false, true, 10f);
        var endMill = Part(2, "End mill D10 Z4", true, false, 10f);
        var drill = Part(3, "Drill D8.5", true, false, 8.5f);
        db.Parts.AddRange(holder, endMill, drill);
        foreach (var part in new[] { holder, endMill, drill })
            db.SiteParts.Add(new SiteParts { SiteNrNavigation = site, Part = part, Stock = 5, Available = 5, OrderMin = 1, OrderMax = 10, OrderQuant = 5, Price = 50f });

        var machine = new Machines { Name = "DMU 50", Rem = "", Tdigits = 2, Places = 30 };
        db.Machines.Add(machine);
        Tools Tool(int nr, string descript, Parts cutter, float length) => new Tools
        {
            Nr = nr, Descript = descript, ClassNrNavigation = toolClass, MaskNrNavigation = mask, MachineNrNavigation = machine,
            Dmc = cutter.Dmc, Length = length, Teeth = 4, UserId = AdminName, Gdate = now, Mdate = now,
            ToolParts = { new ToolParts { Pos = 1, Part = holder, Nbr = 1 }, new ToolParts { Pos = 2, Part = cutter, Nbr = 1 } }
        };
        var tool1 = Tool(1001, "End mill D10 in shrink chuck", endMill, 120f);
        var tool2 = Tool(1002, "Drill D8.5 in shrink chuck", drill, 135f);
        db.Tools.AddRange(tool1, tool2);
        var toolList = new ToolLists { Ident = "TL-1000", Descript = "Housing, first side", MachineNrNavigation = machine, Gdate = now, Mdate = now, Ncp = "O1000" };
        // Each tool works a quarter of its life time per job; the entries are numbered from 0, as the
        // server numbers them (ToolListOperations).
        toolList.ToolList.Add(new ToolList { ToolNrNavigation = tool1, T = 1, Pos = 0, Time = 120f, OperatingTime = 30f });
        toolList.ToolList.Add(new ToolList { ToolNrNavigation = tool2, T = 2, Pos = 1, Time = 120f, OperatingTime = 30f });
        db.ToolLists.Add(toolList);

        // A job master, a storage with places and the machine with its magazine.
        // A full job goes through every status step, S00 to S80.
        var jobMaster = new JobMaster { Name = "Standard job", JobType = (short)LanriNor.Share.Process.JTNrEnum.full, UseDefaultPrinter = true };
        for (var s = 0; s <= 80; s += 10)
            jobMaster.JobSteps.Add(new JobSteps { JobStep = s });
        var storage = new Locations { Name = "Tool crib", LocationType = storageType, AccountNrNavigation = accounts[0], Dimensions = 1, RealPlaces = 4 };
        for (var i = 1; i <= 4; i++)
            storage.LocationPlaces.Add(new LocationPlaces { Dim1 = i, Name = "A" + i });
        var cart = new Locations { Name = "Tool cart 1", LocationType = cartType, AccountNrNavigation = accounts[1], Dimensions = 1, RealPlaces = 2 };
        for (var i = 1; i <= 2; i++)
            cart.LocationPlaces.Add(new LocationPlaces { Dim1 = i, Name = "W" + i });
        var machineLocation = new Locations { Name = "DMU 50", UpLocation = storage, LocationType = machineType, MachineTypeNavigation = machine, JobMaster = jobMaster, ToolCart = cart, Dimensions = 1, RealPlaces = 2 };
        for (var i = 1; i <= 2; i++)
            machineLocation.LocationPlaces.Add(new LocationPlaces { Dim1 = i, Name = "T" + i });
        db.Locations.AddRange(storage, cart, machineLocation);
        var places = storage.LocationPlaces.ToArray();
        var duplo1 = new ToolDuplos { ToolNrNavigation = tool1, DuploNr = 1, CurLocNavigation = storage, CurPlaceNavigation = places[0], DefPlaceNavigation = places[0], UniqueText = "SC-1", ToolLife = 1f, Gdate = now, Guser = AdminName, Mdate = now, Muser = AdminName };
        var duplo2 = new ToolDuplos { ToolNrNavigation = tool2, DuploNr = 1, CurLocNavigation = storage, CurPlaceNavigation = places[1], DefPlaceNavigation = places[1], UniqueText = "SC-2", ToolLife = 1f, Gdate = now, Guser = AdminName, Mdate = now, Muser = AdminName };
        db.ToolDuplos.AddRange(duplo1, duplo2);
        var job = new Jobs
        {
            Status = 0, Mlocation = machineLocation, ToolCart = cart, ToolListNrNavigation = toolList, OrderNo = "ORD-1000", Qty = 10, Effort = 2.5,
            PrepDate = now.Date, EndDate = now.Date.AddDays(1), Gdate = now, Guser = AdminName, Mdate = now, Muser = AdminName, S00date = now, S00user = AdminName
        };
        job.JobDuplos.Add(new JobDuplos { Duplo = duplo1, ToolListToolNavigation = toolList.ToolList.First(), PlanLocNavigation = machineLocation });
        job.JobDuplos.Add(new JobDuplos { Duplo = duplo2, ToolListToolNavigation = toolList.ToolList.Last(), PlanLocNavigation = machineLocation });
        db.Jobs.Add(job);

        // The release (RC) states a part, tool, tool list or NC object moves between.
        db.Rcstates.AddRange(new Rcstates { Id = 1, Name = "Draft" }, new Rcstates { Id = 2, Name = "Released" });

        // The CNC archive: a machine whose "NC" files (extension nc) lie under a folder of the
        // temp directory, a folder with one program (its file written there) and the seeded job,
        // a port of this workstation whose out command copies the program into LanriNor/Sent of
        // the temp directory, and the admin role allowed every verb.
        var ncMachine = new Ncmachines { Name = "DMU 50", Descript = "5 axis", CommandToolTip = "Special function" };
        var ncType = new NcobjectTypes { Caption = "NC", Descript = "NC program", FileExtension = "nc", InternalServerType = 1, UseFile = true };
        // An HTML document (the archive's rich document, extension html) and a tool list put into a
        // folder (the server's internal type 2, no file).
        var htmlType = new NcobjectTypes { Caption = "HTML", Descript = "Document", FileExtension = "html", InternalServerType = 1, UseFile = true };
        var toolListType = new NcobjectTypes { Caption = "Tool list", Descript = "Tool list", InternalServerType = 2 };
        var ncDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LanriNor", "NC");
        foreach (var type in new[] { ncType, htmlType })
            db.NcmachinePath.Add(new NcmachinePath { NcmachineNrNavigation = ncMachine, NcobjectTypeNrNavigation = type, FilePath = ncDir });
        var ncStatus = new NcfolderStati { Pos = 1, Descript = "Released" };
        var ncFolder = new Ncfolders { NcmachineNrNavigation = ncMachine, Name = "O1000", No = 1000, RelDir = "O1000", NcfolderStatusNrNavigation = ncStatus, DateInserted = now, UserIdinserted = AdminName };
        var ncFile = new NcobjectsFiles { NcobjectTypeNrNavigation = ncType, FileName = "O1000.nc", RelDir = "O1000", DateInserted = now, UserIdinserted = AdminName };
        db.NcfoldersObjectsFiles.Add(new NcfoldersObjectsFiles { NcfolderNrNavigation = ncFolder, NcobjectsFilesNrNavigation = ncFile });
        System.IO.File.WriteAllText(System.IO.Path.Combine(System.IO.Directory.CreateDirectory(System.IO.Path.Combine(ncDir, "O1000")).FullName, "O1000.nc"),
            "%\nO1000 (HOUSING FIRST SIDE)\nT1 M6\nG0 X0 Y0 Z50\nT2 M6\nM30\n%\n");
        job.NcfolderNrNavigation = ncFolder;
        var sentDir = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LanriNor", "Sent")).FullName;
        db.Ncports.Add(new Ncports
        {
            Workstation = new Workstations { SiteNrNavigation = site, Name = Environment.MachineName }, NcmachineNrNavigation = ncMachine, NcobjectTypeNrNavigation = ncType,
            Caption = "DMU 50", Descript = "Copies the program into " + sentDir, UseCmdLineOut = true, CommandExeOut = "cp", CommandParamsOut = "\"%FullFileName%\" \"" + sentDir + "\""
        });
        adminRole.NcroleMachines.Add(new NcroleMachines { NcmachineNrNavigation = ncMachine });
        adminRole.NcroleFolderStati.Add(new NcroleFolderStati { NcfolderStatusNrNavigation = ncStatus });
        var verbs = Enum.GetValues<LanriNor.Share.CNC.NCObjectAction>().Select(verb => new NcobjectVerbs { Nr = (int)verb, Name = verb.ToString(), Descript = verb.ToString() }).ToArray();
        foreach (var type in new[] { ncType, htmlType, toolListType })
        {
            adminRole.NcroleObjectTypes.Add(new NcroleObjectTypes { NcobjectTypeNrNavigation = type });
            foreach (var verb in verbs)
                adminRole.NcroleObjectTypeVerbs.Add(new NcroleObjectTypeVerbs
                {
                    NcobjectTypeVerbNrNavigation = new NcobjectTypeVerbs { NcobjectTypeNrNavigation = type, NcobjectVerbNrNavigation = verb }
                });
        }
        db.SaveChanges();

        // The hash takes the user's id, so it is written once the id is known.
        admin.Phash = passwordHash(admin.AppUserId.ToString(), admin.Name, adminPassword);
        db.SaveChanges();
        return adminRole.UserRoleId;
    }
}
