/*
 * Keeps an editable list of map zones and their boundary points, shows the zones in a grid, and
 * writes the differences back to SQL Server. LoadZoneList reads zones and then points from the
 * database. It keeps each as an untouched "before" snapshot plus a "after" working copy, raises
 * OnZoneLoaded for every zone that has points, and counts points per zone. Grid events, AddZone,
 * DeleteZone, AddPoint and SetPointLocation change only the "after" collections and report changes
 * through the events. SaveZones compares the two sides and applies the result in one transaction.
 * SetListGrid has to be called first, since almost every path reads FZoneListGrid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;

namespace DriverManager
{
    /// <summary>
    /// Owns both zone and point collections plus the grid hooks, and reports zone changes to the
    /// host through four events.
    /// </summary>
    public class ZoneManager : IDisposable
    {
        /// <summary>
        /// Zones exactly as read by LoadZoneList, keyed by database id; SaveZones treats anything
        /// here that is missing from FZonesAfter as deleted.
        /// </summary>
        Dictionary<int, DriverZone> FZonesBefore;
        /// <summary>
        /// Points exactly as read by LoadZonePoints, keyed by database point id; it is the
        /// reference for deciding which points are new, changed or gone.
        /// </summary>
        Dictionary<int, DriverZonePoint> FPointsBefore;

        /// <summary>
        /// Working copies of the zones; the grid displays this list through FZonesBindingSource, so
        /// a grid row index doubles as an index into it.
        /// </summary>
        BindingList<DriverZone> FZonesAfter;
        BindingSource FZonesBindingSource;

        DataGridView FZoneListGrid;

        /// <summary>
        /// Working copies of the points; new points enter with ID 0 and coordinates are edited in
        /// place by SetPointLocation.
        /// </summary>
        BindingList<DriverZonePoint> FPointsAfter;
        BindingSource FPointsBindingSource;

        /// <summary>
        /// Name captured when a name cell starts editing, so CellEndEdit can tell whether it really
        /// changed.
        /// </summary>
        string FZoneNameBefore;

        /// <summary>
        /// Raised with zone name and id both for a newly created zone and for a clicked grid row.
        /// </summary>
        public event Action<string,Int32> OnAddZone;
        public event Action<string,string,Int32> OnZoneRename;
        public event Action<string,Int32> OnDeleteZone;
        /// <summary>
        /// Carries the zone name, its id and its points ordered by Position, ready to draw on the
        /// map.
        /// </summary>
        public event Action<string,Int32,List<PointLatLng>> OnZoneLoaded;

        public ZoneManager()
        {
            // init
            FZonesBefore = new Dictionary<int, DriverZone>();
            FPointsBefore = new Dictionary<int, DriverZonePoint>();

            // init
            FZonesAfter = new BindingList<DriverZone>();
            // A null data member binds the BindingSource to the list itself.
            FZonesBindingSource = new BindingSource(FZonesAfter, null);

            FPointsAfter = new BindingList<DriverZonePoint>();
            FPointsBindingSource = new BindingSource(FPointsAfter, null);
        }

        /// <summary>
        /// Must be called before LoadZoneList, AddZone, DeleteZone or the selection methods,
        /// because they read FZoneListGrid without assigning it.
        /// </summary>
        public void SetListGrid(DataGridView AGrid)
        {
            FZoneListGrid = AGrid;
            // Columns are not generated, so the grid needs predefined columns named ZoneNameCol
            // and ZoneIdCol, which every handler here reads by name.
            FZoneListGrid.AutoGenerateColumns = false;

            FZoneListGrid.CellClick += FZoneListGrid_CellClick;
            FZoneListGrid.CellBeginEdit += FZoneListGrid_CellBeginEdit;
            FZoneListGrid.CellEndEdit += FZoneListGrid_CellEndEdit;
        }

        /// <summary>
        /// Detaches the three handlers attached in SetListGrid and then empties all four
        /// collections.
        /// </summary>
        public void Dispose()
        {
            FZoneListGrid.CellClick -= FZoneListGrid_CellClick;
            FZoneListGrid.CellBeginEdit -= FZoneListGrid_CellBeginEdit;
            FZoneListGrid.CellEndEdit -= FZoneListGrid_CellEndEdit;

            FZoneListGrid = null;

            // clear lists
            FZonesAfter.Clear();
            FZonesBefore.Clear();
            FPointsAfter.Clear();
            FPointsBefore.Clear();
        }

        /// <summary>
        /// Reads the clicked row's name and id cells and passes them to OnAddZone.
        /// </summary>
        void FZoneListGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // return if selection only, not a clickbox press.
            if (e.RowIndex < 0)
            {
                return;
            }

            string zName = FZoneListGrid.Rows[e.RowIndex].Cells["ZoneNameCol"].Value.ToString();
            int zId = Convert.ToInt32(FZoneListGrid.Rows[e.RowIndex].Cells["ZoneIdCol"].Value);

            if (OnAddZone != null)
            {
                OnAddZone(zName, zId);
            }
        }

        
        /// <summary>
        /// Creates the zone locally with an id one above the highest id in FZonesAfter, so an empty
        /// list gives 1 and ids 3 and 7 give 8. The database is not touched until SaveZones, which
        /// inserts the zone and takes the id the database assigns.
        /// </summary>
        public void AddZone()
        {
            ManagerClass.DoLog("[ZONES] Add new zone.");
            
            int nextId = 0;
            foreach (var zone in FZonesAfter)
            {
                if (nextId < zone.ID)
                {
                    nextId = zone.ID;
                }
            }
            nextId++;

            // The name comes from the translated text for "zone", so several new zones can share a
            // name and are told apart by id.
            var newZone = new DriverZone(nextId,false, Translator.Translation.TranslateText("zone"));
            FZonesAfter.Add(newZone);

            ManagerClass.DoLog(string.Format("[ZONES] Added zone '{0}' with ID {1}.", newZone.Name, newZone.ID));

            if (OnAddZone != null)
            {
                OnAddZone(newZone.Name, newZone.ID);
            }

            // select new zone
            SelectZone(newZone.Name, newZone.ID);

        }

        /// <summary>
        /// Runs before CellEndEdit for the same cell, which relies on FZoneNameBefore having been
        /// set here.
        /// </summary>
        void FZoneListGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            FZoneNameBefore = FZoneListGrid.Rows[e.RowIndex].Cells["ZoneNameCol"].Value.ToString();
        }

        /// <summary>
        /// Reads the name cell after the edit; OnZoneRename gets the old name, the new name and the
        /// id, but only when the text differs.
        /// </summary>
        void FZoneListGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string zName = FZoneListGrid.Rows[e.RowIndex].Cells["ZoneNameCol"].Value.ToString();
            int zId = Convert.ToInt32(FZoneListGrid.Rows[e.RowIndex].Cells["ZoneIdCol"].Value);

            if (!FZoneNameBefore.Equals(zName))
            {
                //  let main app know so we can rename the zone where named by
                ManagerClass.DoLog(string.Format("[ZONES] Zone '{0}' renamed into '{1}'.", FZoneNameBefore, zName));

                if (OnZoneRename != null)
                {
                    OnZoneRename(FZoneNameBefore, zName, zId);
                }
            }
        }

        /// <summary>
        /// Takes the zone of the first selected cell's row, tells the host, then drops the zone and
        /// all its points from the working lists. FZonesBefore is left as is, which is how
        /// SaveZones later sees the zone as deleted.
        /// </summary>
        public void DeleteZone()
        {
            ManagerClass.DoLog("[ZONES] Delete selected zone.");
            if (FZoneListGrid.SelectedCells.Count == 0)
            {
                return;
            }

            // get selected zone
            var zone = FZonesAfter.ElementAt(FZoneListGrid.SelectedCells[0].RowIndex);
            
            ManagerClass.DoLog(string.Format("[ZONES] Zone '{0}', ID '{1}' deleted from local storage.", zone.Name, zone.ID));

            // let app know so we can remove it from the map overlay and stuff.
            if (OnDeleteZone != null)
            {
                OnDeleteZone(zone.Name, zone.ID);
            }

            // get all points of zone
            var points = FPointsAfter.Where(p => p.ZoneId == zone.ID).ToList();

            FZonesAfter.Remove(zone);

            // remove all points
            foreach (var point in points)
            {
                FPointsAfter.Remove(point);
            }

            ManagerClass.DoLog(string.Format("[ZONES] {0} point(s) removed from local storage.", points.Count));
        }

        /// <summary>
        /// Works out the changes before opening a connection, then applies them in a single
        /// transaction. The order is zone updates with their new points, zone deletes, zone inserts
        /// with their points, point updates, and point deletes. Any error rolls everything back and
        /// is logged, not rethrown, so callers see no exception. The before and after collections
        /// are left as they are here and are rebuilt only by LoadZoneList.
        /// </summary>
        public void SaveZones()
        {
            ManagerClass.DoLog("[ZONES] Starting to save.");

            List<DriverZone> zonesToUpdate = new List<DriverZone>();
            List<DriverZone> zonesToDelete = new List<DriverZone>();
            List<DriverZone> zonesToAdd    = new List<DriverZone>();

            List<DriverZonePoint> pointsToUpdate = new List<DriverZonePoint>();
            List<DriverZonePoint> pointsToDelete = new List<DriverZonePoint>();
            List<DriverZonePoint> pointsToAdd    = new List<DriverZonePoint>();

            // determine zones to update, add, delete
            foreach (var itemBefore in FZonesBefore)
            {
                // A zone missing from the working list means it was removed through DeleteZone.
                var found = FZonesAfter.FirstOrDefault(z => z.ID == itemBefore.Key);

                if (found == null)
                {
                    // zone's been deleted
                    zonesToDelete.Add(itemBefore.Value);
                }
                else
                {
                    // check whether zone name has been changed
                    if (found != itemBefore.Value)
                    {
                        // zone's been renamed, update zone
                        zonesToUpdate.Add(found);
                    }
                    else
                    {
                        // Zones whose point count is zero skip point comparison entirely.
                        if (found.PointCount == 0)
                        {
                            // no points, continue with next zone
                            continue;
                        }

                        // determine changed points
                        var pointsBefore = FPointsBefore.Where(pb => pb.Value.ZoneId == found.ID).Select(pbs => pbs.Value).ToList();
                        var pointsAfter = FPointsAfter.Where(pa => pa.ZoneId == found.ID).ToList();

                        foreach (var iPoint in pointsAfter)
                        {
                            // A point added through AddPoint has ID 0, so unless a stored point
                            // also has ID 0 it is not found here. That marks the zone for update,
                            // which is what gets the new point inserted.
                            var pBefore = pointsBefore.FirstOrDefault(zpb => zpb.ID == iPoint.ID);

                            if (pBefore == null)
                            {
                                // no longer existing, zone has to be updated
                                zonesToUpdate.Add(found);
                                // One difference is enough to update the zone, so the scan stops;
                                // break also keeps the zone from being listed twice.
                                break;
                            }

                            if (pBefore != iPoint)
                            {
                                // values not identiacal, zone has to be updated
                                zonesToUpdate.Add(found);
                                break;
                            }
                        }
                    }
                }
            }

            // determine zones to be added
            foreach (var zone in FZonesAfter)
            {
                // Any zone whose id was not loaded from the database is new, e.g. the local id 8
                // from AddZone.
                if (!FZonesBefore.ContainsKey(zone.ID))
                {
                    zonesToAdd.Add(zone);
                }
            }

            // START SAVE
            try
            {
                using (SqlConnection objConnection = new SqlConnection(ManagerClass.GConnectionString))
                {
                    try
                    {
                        objConnection.Open();
                        // The connection state flag is set either way, and the error is rethrown
                        // so the outer catch logs it.
                        ManagerClass.SQLServerState = true;
                    }
                    catch
                    {
                        ManagerClass.SQLServerState = false;
                        throw;
                    }
                    using (SqlTransaction objTransaction = objConnection.BeginTransaction("SaveZones"))
                    {
                        try
                        {
                            // get next zone id
                            int nextZoneId = 0;
                            // The lock query's scalar is used as the current zone id; when it
                            // returns nothing, Query_GetCurrentZoneId is asked instead.
                            using (SqlCommand objCommand = new SqlCommand(ManagerClass.LockTable_Zones, objConnection, objTransaction))
                            {
                                object ozoneid = objCommand.ExecuteScalar();

                                if (ozoneid == null || Convert.IsDBNull(ozoneid))
                                {
                                    using (SqlCommand objCmdMax = new SqlCommand(ManagerClass.Query_GetCurrentZoneId, objConnection, objTransaction))
                                    {
                                        ozoneid = objCmdMax.ExecuteScalar();

                                        if (ozoneid == null || Convert.IsDBNull(ozoneid))
                                        {
                                            // unable to determine max value, raise exception
                                            ManagerClass.DoLog("[ZONES] Unable to determine current zone id.");
                                            // Without an id nothing is saved: the transaction is
                                            // rolled back and the method returns quietly after
                                            // logging.
                                            objTransaction.Rollback();
                                            return;
                                        }
                                    }
                                }

                                // nextZoneId is read again after each inserted zone below, so its
                                // points are stored under its id.
                                nextZoneId = Convert.ToInt32(ozoneid);
                            }

                            // lock pointrecords
                            using (SqlCommand objCommand = new SqlCommand(ManagerClass.LockTable_ZonePoints, objConnection, objTransaction))
                            {
                                // Only executed for the lock it takes inside the transaction; its
                                // result is ignored.
                                objCommand.ExecuteScalar();
                            }

                            ManagerClass.DoLog(string.Format("[ZONES] There are {0} zones to be updated.", zonesToUpdate.Count));
                            // update zones
                            foreach (var zUpdated in zonesToUpdate)
                            {
                                using (SqlCommand objCommand = new SqlCommand(ManagerClass.Query_UpdateZone, objConnection, objTransaction))
                                {
                                    // Each command is new, so clearing its parameters has no
                                    // effect beyond making the intent plain.
                                    objCommand.Parameters.Clear();
                                    objCommand.Parameters.AddWithValue("ZoneName", zUpdated.Name);
                                    objCommand.Parameters.AddWithValue("ZoneId", zUpdated.ID);

                                    objCommand.ExecuteNonQuery();
                                }

                                // Get points of this zone, Any points that don't exist in pointsbefore are added.
                                var points = FPointsAfter.Where(p => p.ZoneId == zUpdated.ID).ToList();

                                // pointsToAdd is reused for every updated zone, so it is emptied
                                // before each zone's points are gathered.
                                pointsToAdd.Clear();
                                if (points != null)
                                {
                                    foreach (var pa in points)
                                    {
                                        if (!FPointsBefore.ContainsKey(pa.ID))
                                        {
                                            pointsToAdd.Add(pa);
                                        }
                                    }
                                }

                                // PERFORM POINT ADD (for this zone)
                                WriteZonePointsToDb(pointsToAdd, zUpdated.ID, objConnection, objTransaction);
                                
                            }

                            ManagerClass.DoLog(string.Format("[ZONES] There are {0} zones to be deleted.", zonesToDelete.Count));
                            
                            // remove zones that need deletion/
                            foreach (var zDelete in zonesToDelete)
                            {
                                // remove zone
                                using (SqlCommand objCommand = new SqlCommand(ManagerClass.Query_DeleteZone, objConnection, objTransaction))
                                {
                                    objCommand.Parameters.Clear();
                                    objCommand.Parameters.AddWithValue("ZoneId", zDelete.ID);

                                    // The zone row is removed first, then its points by zone id,
                                    // all inside the same transaction.
                                    objCommand.ExecuteNonQuery();
                                }

                                // remove zone's points
                                using (SqlCommand objCommand = new SqlCommand(ManagerClass.Query_DeleteZonePoints, objConnection, objTransaction))
                                {
                                    objCommand.Parameters.Clear();
                                    objCommand.Parameters.AddWithValue("ZoneId", zDelete.ID);

                                    int rowsAffected = objCommand.ExecuteNonQuery();
                                    ManagerClass.DoLog(String.Format("[ZONES] Deleted {0} point(s) of zone {1}.", rowsAffected, zDelete.ID));
                                }
                            }

                            ManagerClass.DoLog(string.Format("[ZONES] There are {0} zones to be added.", zonesToAdd.Count));
                            // add new zones
                            foreach (var zInserted in zonesToAdd)
                            {
                                // The insert passes only the name; the database assigns the id, so
                                // the local id from AddZone is never stored.
                                using (SqlCommand objCommand = new SqlCommand(ManagerClass.Query_InsertZone, objConnection, objTransaction))
                                {
                                    objCommand.Parameters.Clear();
                                    objCommand.Parameters.AddWithValue("Name", zInserted.Name);

                                    objCommand.ExecuteNonQuery();

                                    // The new zone holds the top id, also when zones deleted above freed ids.
                                    nextZoneId = Convert.ToInt32(new SqlCommand(ManagerClass.Query_GetCurrentZoneId, objConnection, objTransaction).ExecuteScalar());
                                }

                                // Get points of this zone, Any points that don't exist in pointsbefore are added.
                                var points = FPointsAfter.Where(p => p.ZoneId == zInserted.ID).ToList();

                                // Perform POINT ADD (for this zone)
                                WriteZonePointsToDb(points, nextZoneId, objConnection, objTransaction);
                            }

                            // Determine points that need update.
                            foreach (var point in FPointsAfter)
                            {
                                if (FPointsBefore.ContainsKey(point.ID))
                                {
                                    // Exists
                                    if (FPointsBefore[point.ID] != point)
                                    {
                                        // Changed, update
                                        pointsToUpdate.Add(point);
                                    }
                                }
                            }

                            ManagerClass.DoLog(String.Format("[ZONES] There are {0} points to be updated.",pointsToUpdate.Count));
                            // Perform Point Update
                            foreach (var point in pointsToUpdate)
                            {
                                using (SqlCommand objCommand = new SqlCommand(ManagerClass.Query_UpdateZonePoint, objConnection, objTransaction))
                                {
                                    objCommand.Parameters.Clear();
                                    objCommand.Parameters.AddWithValue("ZoneId", point.ZoneId);
                                    objCommand.Parameters.AddWithValue("Latitude", point.Latitude);
                                    objCommand.Parameters.AddWithValue("Longitude", point.Longitude);
                                    objCommand.Parameters.AddWithValue("Position", point.Position);
                                    // The point is matched by its id, and its zone, coordinates
                                    // and position are all rewritten.
                                    objCommand.Parameters.AddWithValue("PointId", point.ID);

                                    objCommand.ExecuteNonQuery();
                                }
                            }


                            // Determine points that need deletion
                            foreach (var zpD in FPointsBefore)
                            {
                                // Points of zones deleted above appear here too, because
                                // DeleteZone removed them from FPointsAfter; their rows were
                                // already removed by the zone-point delete, so deleting them by id
                                // again matches no rows.
                                var zpbfound = FPointsAfter.FirstOrDefault(zpf => zpf.ID == zpD.Value.ID);

                                if (zpbfound == null)
                                {
                                    pointsToDelete.Add(zpD.Value);
                                }
                            }
                            
                            ManagerClass.DoLog(string.Format("[ZONES] There are {0} points to be deleted.", pointsToDelete.Count));
                            // Perform Point deletion
                            foreach (var point in pointsToDelete)
                            {
                                using (SqlCommand objCommand = new SqlCommand(ManagerClass.Query_DeleteZonePoint, objConnection, objTransaction))
                                {
                                    objCommand.Parameters.Clear();
                                    objCommand.Parameters.AddWithValue("PointId", point.ID);

                                    objCommand.ExecuteNonQuery();
                                }
                            }

                            // Done with updating zones and points, commit transaction
                            objTransaction.Commit();
                        }
                        catch
                        {
                            // Rolls back every step of this save and passes the error to the outer
                            // catch, which only logs it.
                            objTransaction.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManagerClass.DoLog("[ZONE] Error occured while trying to save zones. " + ex.Message);
            }

        }

        /// <summary>
        /// Inserts each point under AZoneId instead of the point's own ZoneId, so a new zone's
        /// points can be stored under the id the database assigned. It uses the caller's open
        /// connection and transaction.
        /// </summary>
        void WriteZonePointsToDb(List<DriverZonePoint> APoints, int AZoneId, SqlConnection AConnection, SqlTransaction ATransaction)
        {
            // Logged before the inserts run, so the count is of points attempted.
            ManagerClass.DoLog(string.Format("[ZONES] {0} point(s) added for zone {1}.", APoints.Count, AZoneId));
            foreach (var point in APoints)
            {
                using (SqlCommand objCommand = new SqlCommand(ManagerClass.Query_InsertZonePoint, AConnection, ATransaction))
                {
                    objCommand.Parameters.Clear();
                    objCommand.Parameters.AddWithValue("ZoneId", AZoneId);
                    objCommand.Parameters.AddWithValue("Latitude", point.Latitude);
                    objCommand.Parameters.AddWithValue("Longitude", point.Longitude);
                    objCommand.Parameters.AddWithValue("Position", point.Position);

                    objCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Adds a map click as the next point of the selected zone. It returns false when there is
        /// no grid or no selection, so the caller can tell the point was not taken.
        /// </summary>
        public bool AddPoint(PointLatLng APoint)
        {
            if (FZoneListGrid == null)
            {
                return false;
            }

            if (FZoneListGrid.SelectedCells.Count == 0)
            {
                return false;
            }
            
            // The first selected cell's row index is used as an index into FZonesAfter, the list
            // the grid is bound to.
            var zone = FZonesAfter.ElementAt(FZoneListGrid.SelectedCells[0].RowIndex);
            // ID 0 marks the point as new for SaveZones. The pre-increment raises the zone's
            // PointCount and uses the new value as the position, so a zone with 4 points gets
            // position 5.
            FPointsAfter.Add(new DriverZonePoint(0, zone.ID, APoint.Lat, APoint.Lng, ++zone.PointCount));

            ManagerClass.DoLog(string.Format("[ZONES] User added point for zone '{0}'. Point data: LAT:{1} LON:{2} POS:{3}.", zone.Name, APoint.Lat, APoint.Lng, zone.PointCount));

            return true;
        }

        public void DeletePoint()
        {
        }

        /// <summary>
        /// Reloads everything from the database and throws away unsaved edits. Zones come first,
        /// then points, then map drawing and counting, in that order, because the last two read the
        /// point collections. Any failure, including one rethrown by LoadZonePoints, skips the
        /// remaining steps and is only logged.
        /// </summary>
        public void LoadZoneList()
        {
            if (FZoneListGrid == null)
            {
                return;
            }

            ManagerClass.DoLog("[ZONES] Loading list.");
            
            try
            {
                // The adapter is given a connection string, so Fill opens and closes its own
                // connection.
                using (SqlDataAdapter objAdapter = new SqlDataAdapter(ManagerClass.Query_GetZoneList, ManagerClass.GConnectionString))
                {
                    DataTable objTable = new DataTable();

                    try
                    {
                        objAdapter.Fill(objTable);
                        ManagerClass.SQLServerState = true;
                    }
                    catch
                    {
                        ManagerClass.SQLServerState = false;
                        throw;
                    }

                    // clean list
                    FZonesBefore.Clear();
                    FZonesAfter.Clear();

                    // Create dictionaries with information
                    DriverZone zone;
                    foreach (DataRow row in objTable.Rows)
                    {
                        // rowbefore
                        zone = new DriverZone(Convert.ToInt32(row["Id"]), false, row["Name"].ToString());
                        FZonesBefore.Add(Convert.ToInt32(row["Id"]), zone);

                        // rowafter
                        FZonesAfter.Add(zone.Copy());
                    }
                    // Bound after the list is refilled, so the grid shows the freshly loaded
                    // zones.
                    FZoneListGrid.DataSource = FZonesBindingSource; // FZonesAfter in here only

                    ManagerClass.DoLog(string.Format("[ZONES] Loaded {0} zone(s) in total.", FZonesBefore.Count));
                }

                // load points
                LoadZonePoints();

                // perform zone loading on map
                PerformZoneLoading();

                // count points of each zone
                CountPoints();

                // clear current selection
                FZoneListGrid.ClearSelection();
            }
            catch (Exception ex)
            {
                ManagerClass.DoLog("[ZONES] Error occured while trying to load zone list. " + ex.Message);
            }
        }

        /// <summary>
        /// Sets PointCount on both copies of every zone from the loaded points; AddPoint later uses
        /// this count to number new points.
        /// </summary>
        void CountPoints()
        {
            foreach (var z in FZonesAfter)
            {
                var pCount = FPointsAfter.Count(pp => pp.ZoneId == z.ID);
                z.PointCount = pCount;
                // Runs right after loading, when FZonesBefore holds a key for every zone in
                // FZonesAfter, so this lookup finds each one.
                FZonesBefore[z.ID].PointCount = pCount;
            }
        }

        void LoadZonePoints()
        {
            ManagerClass.DoLog("[ZONES] Loading points.");
            try
            {
                using (SqlDataAdapter objAdapter = new SqlDataAdapter(ManagerClass.Query_GetZonePoints, ManagerClass.GConnectionString))
                {
                    DataTable objTable = new DataTable();

                    try
                    {
                        objAdapter.Fill(objTable);
                        ManagerClass.SQLServerState = true;
                    }
                    catch
                    {
                        ManagerClass.SQLServerState = false;
                        throw;
                    }

                    // clean list
                    FPointsBefore.Clear();
                    FPointsAfter.Clear();

                    // Create dictionaries with information
                    DriverZonePoint point;
                    foreach (DataRow row in objTable.Rows)
                    {
                        // rowbefore
                        point = new DriverZonePoint(Convert.ToInt32(row["ID"]), Convert.ToInt32(row["ZoneId"]),
                            ManagerClass.GetDouble(row["latitude"].ToString()),
                            ManagerClass.GetDouble(row["longitude"].ToString()),
                            Convert.ToInt32(row["position"]));

                        // Keyed by the point's database id, which SaveZones uses to tell existing
                        // points from new ones.
                        FPointsBefore.Add(Convert.ToInt32(row["Id"]), point);

                        // rowafter
                        FPointsAfter.Add(point.Copy());
                    }

                    ManagerClass.DoLog(string.Format("[ZONES] Loaded {0} point(s) in total.", FPointsBefore.Count));
                }
            }
            catch (Exception ex)
            {
                ManagerClass.DoLog("[ZONES] Error occured while trying to load zone points. " + ex.Message);
                // The zone list's load stops here too, rather than going on with points that do
                // not match its zones.
                throw;
            }
        }

        /// <summary>
        /// Builds each loaded zone's polygon from the snapshot points sorted by Position; it does
        /// nothing when no handler is attached.
        /// </summary>
        void PerformZoneLoading()
        {
            if (OnZoneLoaded == null)
            {
                return;
            }

            foreach (var zone in FZonesBefore)
            {
                var zonePoints = FPointsBefore.Where(p => p.Value.ZoneId == zone.Key).Select(p => p.Value).OrderBy(p => p.Position).ToList();

                var mapPoints = new List<PointLatLng>();
                    foreach (var zp in zonePoints)
                    {
                        PointLatLng mPoint = new PointLatLng(zp.Latitude, zp.Longitude);
                        mapPoints.Add(mPoint);
                    }

                // add the zone to the map if there's points to be mapped.
                if (mapPoints.Count > 0)
                {
                    // Zones without points are not sent, so the map only gets shapes it can draw.
                    OnZoneLoaded(zone.Value.Name, zone.Key, mapPoints);
                }
            }
        }

        /// <summary>
        /// Joins name and id with an underscore, the form the public overload expects.
        /// </summary>
        void SelectZone(string AName, int AId)
        {
            SelectZone(AName + '_' + AId);
        }

        /// <summary>
        /// Splits at the last underscore so names that contain underscores still work:
        /// "North_Area_7" gives name "North_Area" and id "7". Both cells of a row must match as
        /// text; the first match is selected, and an empty or underscore-free value changes
        /// nothing.
        /// </summary>
        public void SelectZone(string ANamePlusID)
        {
            if (string.IsNullOrWhiteSpace(ANamePlusID))
            {
                return;
            }

            int lastUnd = ANamePlusID.LastIndexOf('_');
            if (lastUnd == -1)
            {
                return;
            }


            string zName = ANamePlusID.Substring(0, lastUnd);
            string zId = ANamePlusID.Substring(lastUnd + 1);

            // The old selection is cleared even when no row matches, leaving nothing selected.
            FZoneListGrid.ClearSelection();
            foreach (DataGridViewRow aRow in FZoneListGrid.Rows)
            {
                if (aRow.Cells["ZoneIdCol"].Value.ToString().Equals(zId) && aRow.Cells["ZoneNameCol"].Value.ToString().Equals(zName))
                {
                    aRow.Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Moves the selected zone's point that has the given position; positions start at 1 and
        /// are numbered per zone. The new coordinates are kept only in FPointsAfter, and SaveZones
        /// writes them as a point update.
        /// </summary>
        public void SetPointLocation(double ALatitude, double ALongitude, int APosition)
        {
            if (FZoneListGrid.SelectedCells.Count == 0)
            {
                return;
            }

            int zoneId = Convert.ToInt32(FZoneListGrid.Rows[FZoneListGrid.SelectedCells[0].RowIndex].Cells["ZoneIdCol"].Value);

            // A position with no matching point in the selected zone changes nothing.
            var point = FPointsAfter.FirstOrDefault(pp => pp.Position == APosition && pp.ZoneId == zoneId);

            if(point == null)
            {
                return;
            }

            // Only a real move is logged; the coordinates are assigned either way.
            if ((point.Latitude != ALatitude) || (point.Longitude != ALongitude)) 
            {
                ManagerClass.DoLog(string.Format("[ZONES] Point '{0}'(of zone '{1}') was moved from {2}:{3} to {4}:{5}.", point.ID, point.ZoneId, point.Latitude, point.Longitude, ALatitude, ALongitude));
            }

            point.Latitude = ALatitude;
            point.Longitude = ALongitude;

        }
    }
}
