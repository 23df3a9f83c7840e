/*
 * Builds the map marker for a site from the site's own tooltip data and, when several sites share
 * the spot, a list of sub records, and turns these into the marker's tooltip text and image. Every
 * read and write of this data, except GetSubIds, takes the static lock MeldenixNavMarker.FCS. Callers
 * add, update or remove sub records, then call Refresh to rebuild the tooltip and UpdateImage to
 * pick the icon. The setters here rebuild neither. The alarm shown combines the site's own flag
 * with the flags of its sub records.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace DriverManager
{
    /// <summary>
    /// Holds the values shown in a tooltip for one site. It serves both the marker's own site and
    /// each site sharing its position, and ID is what the sub-record methods match on.
    /// </summary>
    public class ObjectTooltipRecord
    {
        public int ID { get; set; }
        public String Name { get; set; }
        public String Number { get; set; }
        public String Address { get; set; }

        public bool IsAlarmed { get; set; }
        public TObjectState State { get; set; }

        public ObjectTooltipRecord()
        {
        }
    }

    public class ObjectMarker : MeldenixNavMarker
    {
        /// <summary>
        /// Data of the marker's own site. Name, Number and Address start as given, State starts as
        /// Unknown and IsAlarmed as false.
        /// </summary>
        protected ObjectTooltipRecord FOwnData;
        /// <summary>
        /// Set by AddSubInfo or IsMultiPart. Every sub-record method and the combined Alarmed check
        /// act only while this is true and FSubData is not null.
        /// </summary>
        protected Boolean FMultiPart;
        /// <summary>
        /// Null until the first AddSubInfo, and it stays allocated even after RemoveSubInfo empties
        /// it.
        /// </summary>
        protected List<ObjectTooltipRecord> FSubData;

        public ObjectMarker(PointLatLng p, Image image, int AID, String AObjectName)
            : base(p, image, AID)
        {
            this.FOwnData = new ObjectTooltipRecord();
            this.FOwnData.Name = AObjectName;
            this.FOwnData.Number = String.Empty;
            this.FOwnData.Address = String.Empty;
            this.FOwnData.State = TObjectState.Unknown;

            this.FMultiPart = false;
            this.FSubData = null;
        }

        /// <summary>
        /// Chains to the shorter constructor, so the defaults are set first and then Number and
        /// Address are overwritten.
        /// </summary>
        public ObjectMarker(PointLatLng p, Image image, int AID, String AObjectName, String AObjectNumber, String AObjectAddress)
            : this(p, image, AID, AObjectName)
        {
            this.FOwnData.Number = AObjectNumber;
            this.FOwnData.Address = AObjectAddress;
        }

        protected override void GenerateTooltipText()
        {
            lock (MeldenixNavMarker.FCS)
            {
                // When the setting is off, the tooltip is hidden and the earlier ToolTipText is
                // left unchanged.
                if (!ManagerClass.Settings.Settings.ShowObjectTooltip)
                {
                    this.ToolTipMode = MarkerTooltipMode.Never;
                    return;
                }

                // bepaal modus van markertooltip
                HandleTooltipMode();

                // objectmarker
                StringBuilder LTooltipBuilder = new StringBuilder();
                // The same format string goes by ref to every HandleTooltipElement call, so each
                // call works on what the previous call left, and the final string is the own
                // site's block.
                String LTextFormat = this.FUseCompactTooltipFormat ? this.FTooltipCompactTextFormat : this.FTooltipTextFormat;
                HandleTooltipElement(ManagerClass.Settings.Settings.ObjectTooltipElements.ShowName, "objectMarkerElement_Name", ref LTextFormat, this.FOwnData.Name);
                HandleTooltipElement(ManagerClass.Settings.Settings.ObjectTooltipElements.ShowAddress, "objectMarkerElement_Address", ref LTextFormat, this.FOwnData.Address);
                HandleTooltipElement(ManagerClass.Settings.Settings.ObjectTooltipElements.ShowNumber, "objectMarkerElement_Number", ref LTextFormat, this.FOwnData.Number);
                HandleTooltipElement(ManagerClass.Settings.Settings.ObjectTooltipElements.ShowLatitude, "objectMarkerElement_Latitude", ref LTextFormat, this.Position.Lat);
                HandleTooltipElement(ManagerClass.Settings.Settings.ObjectTooltipElements.ShowLongitude, "objectMarkerElement_Longitude", ref LTextFormat, this.Position.Lng);
                LTooltipBuilder.Append(LTextFormat);

                // multipart, object heeft kinderen
                if ((this.FMultiPart) && (this.FSubData != null))
                {
                    // Reloaded from the field because LTextFormat now holds the filled-in own
                    // block. Each sub record then starts from its own copy, LTextFormat_, so the
                    // records do not build on one another.
                    LTextFormat = this.FUseCompactTooltipFormat ? this.FTooltipCompactTextFormat : this.FTooltipTextFormat;
                    foreach (ObjectTooltipRecord LItem in this.FSubData)
                    {
                        // scheidingsregel
                        LTooltipBuilder.Append("[n]----------[n]");

                        // owner data van kindrecord
                        String LTextFormat_ = LTextFormat;
                        HandleTooltipElement(ManagerClass.Settings.Settings.ObjectTooltipElements.ShowName, "objectMarkerElement_Name", ref LTextFormat_, LItem.Name);
                        // Address, latitude and longitude are always passed with false for sub
                        // records, whatever the settings say, so only the name and number vary per
                        // record.
                        HandleTooltipElement(false, "objectMarkerElement_Address", ref LTextFormat_, this.FOwnData.Address);
                        HandleTooltipElement(ManagerClass.Settings.Settings.ObjectTooltipElements.ShowNumber, "objectMarkerElement_Number", ref LTextFormat_, LItem.Number);
                        HandleTooltipElement(false, "objectMarkerElement_Latitude", ref LTextFormat_, 0d);
                        HandleTooltipElement(false, "objectMarkerElement_Longitude", ref LTextFormat_, 0d);
                        LTooltipBuilder.Append(LTextFormat_);
                    }
                }

                // geen tekst, markertooltip niet tonen
                if (String.IsNullOrEmpty(LTooltipBuilder.ToString()))
                {
                    this.ToolTipMode = MarkerTooltipMode.Never;
                    return;
                }

                // volledige tooltip tekst
                base.ToolTipText = " " + LTooltipBuilder.ToString().Replace("[n]", Environment.NewLine + " ").TrimEnd();

                // als specifiek genoemd wordt, tooltip tonen
                HandleTooltipVisibility();
            }
        }

        public override void Refresh()
        {
            // Only rebuilds the tooltip, and the image stays as it is until UpdateImage runs.
            this.GenerateTooltipText();
        }

        public TObjectState State
        {
            get
            {
                lock(MeldenixNavMarker.FCS)
                {
                    return this.FOwnData.State;
                }
            }
            set
            {
                lock (MeldenixNavMarker.FCS)
                {
                    this.FOwnData.State = value;
                }
            }
        }

        public Boolean Alarmed
        {
            get
            {
                lock (MeldenixNavMarker.FCS)
                {
                    // With sub records, the marker counts as alarmed when any site at the spot is
                    // alarmed. An own flag of false and one true flag among three sub records
                    // gives true. The setter changes only the own flag.
                    if ((this.FMultiPart) && (this.FSubData != null))
                        return (this.FOwnData.IsAlarmed) || (this.FSubData.FirstOrDefault(sd => sd.IsAlarmed == true) != null);
                    else
                        return this.FOwnData.IsAlarmed;
                }
            }
            set
            {
                lock (MeldenixNavMarker.FCS)
                {
                    this.FOwnData.IsAlarmed = value;
                }
            }
        }

        /// <summary>
        /// Flag van eigen waarschuwingstoestand, genegeerd andere object
        /// </summary>
        public Boolean AlarmedSelf
        {
            get
            {
                lock (MeldenixNavMarker.FCS)
                {
                    return this.FOwnData.IsAlarmed;
                }
            }
        }

        public void UpdateImage()
        {
            lock (MeldenixNavMarker.FCS)
            {
                // The alarm flag overrides State. A clone of the shared image is assigned, so each
                // marker holds its own Image instance.
                if (this.Alarmed)
                {
                    this.MarkerImage = (Image)ManagerClass.ObjectAlarmed.Clone();
                }
                else
                {
                    switch (this.FOwnData.State)
                    {
                        // When State is Alarmed but no alarm flag is set, the current image is
                        // kept.
                        case TObjectState.Alarmed:                           
                            break;
                        case TObjectState.Unknown:
                            this.MarkerImage = (Image)ManagerClass.ObjectUnknown.Clone();
                            break;
                        case TObjectState.Open:
                            this.MarkerImage = (Image)ManagerClass.ObjectOpen.Clone();
                            break;
                        case TObjectState.Close:
                            this.MarkerImage = (Image)ManagerClass.ObjectClosed.Clone();
                            break;
                    }
                }
            }
        }

        public ObjectMarker Copy()
        {
            lock (MeldenixNavMarker.FCS)
            {
                // Passes the current image object itself, not a clone, so the copy shares it until
                // UpdateImage replaces it.
                ObjectMarker LResult = new ObjectMarker(base.Position, base.MarkerImage, base.ID, this.FOwnData.Name, this.FOwnData.Number, this.FOwnData.Address);
                LResult.FOwnData.State = this.FOwnData.State;
                LResult.FOwnData.IsAlarmed = this.FOwnData.IsAlarmed;

                LResult.FTooltipCompact = this.FTooltipCompact;
                LResult.FTooltipCompactTextFormat = this.FTooltipCompactTextFormat;
                LResult.FToolTipHidden = this.FToolTipHidden;
                LResult.FTooltipTextFormat = this.FTooltipTextFormat;

                LResult.FMultiPart = this.FMultiPart;
                // Builds a new list that holds the same record objects. Later IsAlarmed or State
                // changes to a record show in both markers, but adding or removing records affects
                // only one.
                if (this.FSubData != null)
                {
                    LResult.FSubData = new List<ObjectTooltipRecord>();
                    LResult.FSubData.AddRange(this.FSubData);
                }

                return LResult;
            }
        }

        public Boolean IsMultiPart
        {
            get
            {
                lock (MeldenixNavMarker.FCS)
                {
                    return this.FMultiPart;
                }
            }
            set
            {
                lock(MeldenixNavMarker.FCS)
                {
                    this.FMultiPart = value;
                }
            }
        }

        public void AddSubInfo(int AObjectID, String AObjectName, String AObjectNumber, String AObjectAddress, Boolean AIsAlarmed, TObjectState AState)
        {
            lock (MeldenixNavMarker.FCS)
            {
                // Adding a record switches the marker to multi-part mode and allocates the list on
                // first use.
                if (!this.FMultiPart)
                {
                    this.FMultiPart = true;
                }
                if (this.FSubData == null)
                {
                    this.FSubData = new List<ObjectTooltipRecord>();
                }

                ObjectTooltipRecord LFind = new ObjectTooltipRecord();
                LFind.ID = AObjectID;
                LFind.Name = AObjectName;
                LFind.Address = AObjectAddress;
                LFind.Number = AObjectNumber;
                LFind.IsAlarmed = AIsAlarmed;
                LFind.State = AState;
                // Nothing checks for an existing ID, so adding the same ID twice keeps two
                // records, and the remove and update methods then act only on the first.
                this.FSubData.Add(LFind);
            }
        }

        public void RemoveSubInfo(int AObjectID)
        {
            lock(MeldenixNavMarker.FCS)
            {
                if (!this.FMultiPart)
                {
                    return;
                }
                if (this.FSubData == null)
                {
                    return;
                }
                ObjectTooltipRecord LFind = this.FSubData.FirstOrDefault(sb => sb.ID == AObjectID);
                if (LFind == null)
                {
                    return;
                }
                this.FSubData.Remove(LFind);
            }
        }

        public Boolean UpdateSubInfo(int AObjectID, Boolean AIsAlarmed)
        {
            lock(MeldenixNavMarker.FCS)
            {
                if (!this.FMultiPart)
                {
                    return false;
                }
                if (this.FSubData == null)
                {
                    return false;
                }
                ObjectTooltipRecord LFind = this.FSubData.FirstOrDefault(sb => sb.ID == AObjectID);
                if (LFind == null)
                {
                    return false;
                }
                // Returns true only when the flag actually changed. Unknown IDs and markers that
                // are not multi-part also give false.
                if (LFind.IsAlarmed == AIsAlarmed)
                {
                    return false;
                }
                LFind.IsAlarmed = AIsAlarmed;
                return true;
            }
        }

        public void UpdateSubInfo(int AObjectID, TObjectState AState)
        {
            lock(MeldenixNavMarker.FCS)
            {
                if (!this.FMultiPart)
                {
                    return;
                }
                if (this.FSubData == null)
                {
                    return;
                }
                ObjectTooltipRecord LFind = this.FSubData.FirstOrDefault(sb => sb.ID == AObjectID);
                if (LFind == null)
                {
                    return;
                }
                // Unlike the alarm overload, this sets State without reporting whether it changed.
                LFind.State = AState;
                return;
            }
        }

        /// <summary>
        /// Returns a new list of IDs in insertion order. The list is empty when the marker is not
        /// multi-part or has no list.
        /// </summary>
        public List<Int32> GetSubIds()
        {
            List<Int32> LResult = new List<Int32>();

            if (!this.FMultiPart)
            {
                return LResult;
            }
            if (this.FSubData == null)
            {
                return LResult;
            }
            
            LResult = this.FSubData.Select(sd => sd.ID).ToList();
            return LResult;
        }

        public List<Int32> GetSubIds(Boolean APickAlarmed)
        {
            List<Int32> LResult = new List<Int32>();

            if (!this.FMultiPart)
            {
                return LResult;
            }
            if (this.FSubData == null)
            {
                return LResult;
            }

            // True selects the alarmed sub records and false selects the rest, so the two calls
            // together cover every record.
            var findList = this.FSubData.Where(sd => (APickAlarmed ? sd.IsAlarmed : !sd.IsAlarmed));
            if (findList == null)
            {
                return LResult;
            }

            LResult = findList.Select(sd => sd.ID).ToList();
            return LResult;
        }
    }
}
