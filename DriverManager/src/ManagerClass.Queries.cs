/*
 * The SQL the driver manager runs against the host system's database davp (schema dbo). Values
 * are passed as @name parameters; the column aliases are the names the callers and the bound grids
 * look up. Written so that SQL Server and PostgreSQL both accept it.
 */
namespace DriverManager
{
    public static partial class ManagerClass
    {
        #region Drivers and events

        /// <summary>
        /// Active drivers. DriverPriority is 0 here; WindowMain sets it from DriverRegionID when an
        /// event's region is known.
        /// </summary>
        public const string GQuery_LoadActiveDriverList =
            @"SELECT ND.id AS ""ID"", ND.name AS ""DriverName"", ND.regionid AS ""DriverRegionID"", 0 AS ""DriverPriority"",
                S.priority AS ""StatePriority"", ND.lastgps AS ""LastGPS"", ND.gsm AS ""GSM"", ND.state AS ""DriverStateId"",
                S.keyword AS ""DriverStateKeyword"", S.name AS ""DriverState"", ND.region AS ""DriverRegion"", ND.speed AS ""Speed"",
                ND.gps AS ""GPSActive"", ND.gsm AS ""GSMActive""
              FROM davp.dbo.NavigatorDrivers ND
              LEFT JOIN davp.dbo.DriverStates S ON S.id = ND.state
              WHERE ND.active = 1";

        /// <summary>
        /// One row per driver with an active event.
        /// </summary>
        public const string Query_LoadAssignedEvents =
            @"SELECT ND.id AS ""DriverID"", NE.id AS ""EventID"", E.id AS ""MeldenixID"", E.eventtime AS ""EventTime"",
                CONCAT(O.receivernr, '-', O.linenr, '-', O.objectid, '-', O.groupid) AS ""ObjectID"", O.id AS ""ObjectDbId"",
                O.name AS ""ObjectName"", O.address AS ""ObjectAddress"", O.latitude AS ""Latitude"", O.longitude AS ""Longitude"",
                E.name AS ""EventName"", ND.name AS ""AssignedDriverName"", S.name AS ""AssignedDriverState"",
                ND.state AS ""AssignedDriverStateId"", S.keyword AS ""AssignedDriverStateKeyword""
              FROM davp.dbo.NavigatorDrivers ND
              JOIN davp.dbo.NavigatorEvents NE ON NE.id = ND.EventID
              JOIN davp.dbo.events E ON E.id = NE.MeldenixEventId
              LEFT JOIN davp.dbo.objects O ON O.id = E.objectid
              LEFT JOIN davp.dbo.DriverStates S ON S.id = ND.state
              ORDER BY E.eventtime";

        /// <summary>
        /// The events waiting for one driver; the caller puts the driver's id in place of &lt;driverId&gt;.
        /// </summary>
        public const string Query_LoadPendingEvents =
            @"SELECT NE.driverid AS ""PendingDriverId"", NE.id AS ""PendingEventId"", E.id AS ""PendingMeldenixId"",
                E.eventtime AS ""PendingEventTime"", CONCAT(O.receivernr, '-', O.linenr, '-', O.objectid, '-', O.groupid) AS ""PendingObjectID"",
                O.name AS ""PendingObjectName"", O.address AS ""PendingObjectAddress"", E.name AS ""PendingEventName""
              FROM davp.dbo.NavigatorEvents NE
              JOIN davp.dbo.NavigatorDrivers ND ON ND.id = NE.driverid
              JOIN davp.dbo.events E ON E.id = NE.MeldenixEventId
              LEFT JOIN davp.dbo.objects O ON O.id = E.objectid
              WHERE NE.driverid = <driverId> AND (ND.EventID IS NULL OR ND.EventID <> NE.id)
              ORDER BY NE.id";

        public const string Query_CheckIfMeldenixEventExists =
            "SELECT id FROM davp.dbo.events WHERE id = @EventId";

        /// <summary>
        /// Not null when the driver already holds the host event, active or waiting.
        /// </summary>
        public const string Query_GetIdOfAssignedDriverEvent =
            "SELECT id FROM davp.dbo.NavigatorEvents WHERE driverid = @NavigatorDriver AND MeldenixEventId = @NavigatorEvent";

        /// <summary>
        /// The host event of the driver's active event.
        /// </summary>
        public const string Query_GetMeldenixEventIdByDriverEvent =
            @"SELECT NE.MeldenixEventId FROM davp.dbo.NavigatorDrivers ND
              JOIN davp.dbo.NavigatorEvents NE ON NE.id = ND.EventID
              WHERE ND.id = @NavigatorDriver";

        /// <summary>
        /// How many other drivers still have the host event as their active event.
        /// </summary>
        public const string Query_GetDriverCountForMeldenixEvent =
            @"SELECT COUNT(*) FROM davp.dbo.NavigatorDrivers ND
              JOIN davp.dbo.NavigatorEvents NE ON NE.id = ND.EventID
              WHERE NE.MeldenixEventId = @meldenixEvent AND ND.id <> @driver";

        public const string Query_GetMeldenixObjectByMeldenixEvent =
            @"SELECT O.id, O.receivernr, O.linenr, O.objectid, O.groupid, O.name, O.address, O.latitude, O.longitude
              FROM davp.dbo.events E JOIN davp.dbo.objects O ON O.id = E.objectid
              WHERE E.id = @MeldenixEvent";

        public const string Query_GetStateNameAndText =
            @"SELECT name AS ""Name"", text AS ""Text"" FROM davp.dbo.DriverStates WHERE id = @State";

        /// <summary>
        /// Track points newer than @FromTime, oldest first.
        /// </summary>
        public const string Query_LoadDriverHistory =
            @"SELECT driverid AS ""DriverID"", pointtime AS ""Time"", latitude AS ""Latitude"", longitude AS ""Longitude""
              FROM davp.dbo.DriverHistory WHERE pointtime >= @FromTime ORDER BY pointtime";

        #endregion

        #region Objects

        // An object with open host events counts as alarmed.
        private const string ObjectAlarms =
            "(SELECT CAST(COUNT(*) AS INTEGER) FROM davp.dbo.events E WHERE E.objectid = O.id) AS alarms";

        /// <summary>
        /// The caller puts the comma-separated object ids in place of @where.
        /// </summary>
        public const string Query_GetObjectStates =
            "SELECT O.id, O.status, " + ObjectAlarms + " FROM davp.dbo.objects O WHERE O.id IN (@where)";

        /// <summary>
        /// Ordered by position, so objects at one place come one after another and share a marker.
        /// </summary>
        public const string Query_GetAllBaseObjects =
            @"SELECT O.id AS ""Id"", O.latitude AS ""Latitude"", O.longitude AS ""Longitude"", O.name AS ""Name"", O.address AS ""Address"",
                O.receivernr, O.linenr, O.objectid AS objectid2, O.status, " + ObjectAlarms + @"
              FROM davp.dbo.objects O ORDER BY O.latitude, O.longitude, O.id";

        public const string Query_GetAllBaseObjectsLess =
            "SELECT O.id, O.status, " + ObjectAlarms + " FROM davp.dbo.objects O";

        public const string Query_GetObjectAlarmsStates =
            "SELECT DISTINCT objectid AS id FROM davp.dbo.events";

        /// <summary>
        /// One row: the open, closed and unknown colours.
        /// </summary>
        public const string Query_GetObjectStateColors =
            "SELECT val1, val2, val3 FROM davp.dbo.variables WHERE title = 'ObjectStateColors'";

        #endregion

        #region Regions, zones and notes

        public const string Query_LoadRegionList =
            @"SELECT id AS ""Id"", name AS ""Name"" FROM davp.dbo.regions ORDER BY name";

        public const string Query_LoadZoneList =
            @"SELECT id AS ""ID"", name AS ""Name"" FROM davp.dbo.zones ORDER BY name";

        public const string Query_GetZoneList =
            @"SELECT id AS ""Id"", name AS ""Name"" FROM davp.dbo.zones ORDER BY id";

        public const string Query_GetZonePoints =
            @"SELECT id AS ""ID"", zoneid AS ""ZoneId"", latitude, longitude, position
              FROM davp.dbo.zonepoints ORDER BY zoneid, position";

        // The two lock statements hold every row until the transaction ends and return nothing, so
        // the next zone id comes from Query_GetCurrentZoneId.
        public const string LockTable_Zones =
            "UPDATE davp.dbo.zones SET name = name";

        public const string LockTable_ZonePoints =
            "UPDATE davp.dbo.zonepoints SET zoneid = zoneid";

        public const string Query_GetCurrentZoneId =
            "SELECT COALESCE(MAX(id), 0) FROM davp.dbo.zones";

        /// <summary>
        /// The new zone takes the current top id plus one, the id ZoneManager counts on.
        /// </summary>
        public const string Query_InsertZone =
            "INSERT INTO davp.dbo.zones (id, name) SELECT COALESCE(MAX(id), 0) + 1, @Name FROM davp.dbo.zones";

        public const string Query_UpdateZone =
            "UPDATE davp.dbo.zones SET name = @ZoneName WHERE id = @ZoneId";

        public const string Query_DeleteZone =
            "DELETE FROM davp.dbo.zones WHERE id = @ZoneId";

        public const string Query_DeleteZonePoints =
            "DELETE FROM davp.dbo.zonepoints WHERE zoneid = @ZoneId";

        public const string Query_InsertZonePoint =
            "INSERT INTO davp.dbo.zonepoints (zoneid, latitude, longitude, position) VALUES (@ZoneId, @Latitude, @Longitude, @Position)";

        public const string Query_UpdateZonePoint =
            "UPDATE davp.dbo.zonepoints SET zoneid = @ZoneId, latitude = @Latitude, longitude = @Longitude, position = @Position WHERE id = @PointId";

        public const string Query_DeleteZonePoint =
            "DELETE FROM davp.dbo.zonepoints WHERE id = @PointId";

        public const string Query_LoadAllNavigatorNotes =
            @"SELECT id AS ""Id"", text AS ""Text"", position AS ""Position"", type AS ""Type"" FROM davp.dbo.NavigatorNotes ORDER BY position";

        public const string Query_DeleteAllNotes =
            "DELETE FROM davp.dbo.NavigatorNotes WHERE type = @Type";

        public const string Query_RemoveNote =
            "DELETE FROM davp.dbo.NavigatorNotes WHERE id = @NoteId";

        public const string Query_InsertNote =
            "INSERT INTO davp.dbo.NavigatorNotes (text, position, type) VALUES (@Text, @Position, @Type)";

        public const string Query_UpdateNote =
            "UPDATE davp.dbo.NavigatorNotes SET text = @Text, position = @Position WHERE id = @NoteId";

        #endregion

        #region Driver and state lists (manageDriversFrm, ManageStatesFrm)

        public const string Query_LoadDriverList =
            @"SELECT id AS ""ID"", name AS ""Name"", password AS ""Password"", active AS ""Active"", objectnumber AS ""ObjectNumber"",
                regionid AS ""RegionID"", region AS ""Region"" FROM davp.dbo.NavigatorDrivers ORDER BY name";

        public const string Query_LoadDriverZones =
            @"SELECT driverid AS ""DriverID"", zoneid AS ""ZoneID"" FROM davp.dbo.NavigatorDriverZones";

        public const string Query_InsertDriver =
            @"INSERT INTO davp.dbo.NavigatorDrivers (name, password, active, objectnumber, regionid, region)
              VALUES (@Name, @Password, @Active, @ObjectNumber, @RegionID, @Region)";

        public const string Query_UpdateDriver =
            @"UPDATE davp.dbo.NavigatorDrivers SET name = @Name, password = @Password, active = @Active, objectnumber = @ObjectNumber,
                regionid = @RegionID, region = @Region WHERE id = @DriverID";

        /// <summary>
        /// Driver names are unique.
        /// </summary>
        public const string Query_GetDriverIdByName =
            "SELECT id FROM davp.dbo.NavigatorDrivers WHERE name = @Name";

        public const string Query_DeleteDriver =
            "DELETE FROM davp.dbo.NavigatorDrivers WHERE id = @DriverID";

        public const string Query_DeleteDriverZones =
            "DELETE FROM davp.dbo.NavigatorDriverZones WHERE driverid = @DriverID";

        public const string Query_InsertDriverZone =
            "INSERT INTO davp.dbo.NavigatorDriverZones (driverid, zoneid) VALUES (@DriverID, @ZoneID)";

        public const string Query_LoadStates =
            @"SELECT id AS ""ID"", name AS ""Name"", priority AS ""Priority"", text AS ""Text"", timeout AS ""Time"" FROM davp.dbo.DriverStates ORDER BY id";

        /// <summary>
        /// A new state takes the top id plus one, and its name as its keyword.
        /// </summary>
        public const string Query_InsertState =
            @"INSERT INTO davp.dbo.DriverStates (id, name, keyword, priority, text, timeout)
              SELECT COALESCE(MAX(id), 0) + 1, @Name, @Name, @Priority, @Text, @Time FROM davp.dbo.DriverStates";

        public const string Query_UpdateState =
            "UPDATE davp.dbo.DriverStates SET name = @Name, priority = @Priority, text = @Text, timeout = @Time WHERE id = @StateID";

        public const string Query_DeleteState =
            "DELETE FROM davp.dbo.DriverStates WHERE id = @StateID";

        #endregion
    }
}
