/*
 * Holds one AIS target as read by XmlSerializer from the targets response, with one public
 * property per XML element and each element name fixed by an XmlElement attribute. The attributes
 * give no namespace, so the elements are read in the default namespace the serializer was built
 * with in GetTargetsData. The enums after the class give the types for target kind, position
 * device, navigational status and transponder class, and the serializer reads them by member name.
 * Elements absent from the response leave their property at the type's default.
 */
using System;

namespace ParseViewerData.ShipDetails
{
    /// <summary>
    /// Serializable affects runtime serialization only; XmlSerializer ignores it. What
    /// XmlSerializer needs instead is the public parameterless constructor the class gets by
    /// default, plus a public getter and setter on each mapped property.
    /// </summary>
    [Serializable]
    public class AisShipDetail
    {

        /// <summary>
        /// XML names are case-sensitive, so each ElementName must match the response exactly.
        /// Renaming a property is harmless as long as its attribute keeps the element name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "AisTargetType")]
        public virtual AisTargetType AisTargetType { get; set; }

        /// <summary>
        /// String elements left out of the response stay null, not empty.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Comment")]
        public string Comment { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CommunicationState")]
        public int CommunicationState { get; set; }

        /// <summary>
        /// An absent element leaves an enum property at its zero member; here that is DeviceType
        /// Default, not None.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DeviceType")]
        public DeviceType DeviceType { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Dimensions")]
        public string Dimensions { get; set; }

        /// <summary>
        /// The properties with explicit backing fields only store and return the value, the same as
        /// the auto-properties around them.
        /// </summary>
        private double _straightDistanceFromLocation;

        /// <summary>
        /// This element name starts in lower case, unlike the others, and must arrive spelled that
        /// way to be read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "straightDistanceFromLocation")]
        public double straightDistanceFromLocation
        {
            get
            {
                return this._straightDistanceFromLocation;
            }
            set
            {
                this._straightDistanceFromLocation = value;
            }
        }

        /// <summary>
        /// DateTime elements are parsed in the XML Schema dateTime format. A value in another
        /// format throws, which makes GetTargetsData report WrongAddress for the whole list. An
        /// absent element leaves DateTime.MinValue.
        /// </summary>
        private System.DateTime _lastseen;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "LastSeen")]
        public System.DateTime LastSeen
        {
            get
            {
                return this._lastseen;
            }
            set
            {
                this._lastseen = value;
            }
        }

        private double _latitude;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Latitude")]
        public double Latitude
        {
            get
            {
                return this._latitude;
            }
            set
            {
                this._latitude = value;
            }
        }

        private double _longitude;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Longitude")]
        public double Longitude
        {
            get
            {
                return this._longitude;
            }
            set
            {
                this._longitude = value;
            }
        }

        /// <summary>
        /// Kept as text, so the value is stored exactly as the element carries it, leading zeros
        /// included.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MMSI")]
        public string MMSI { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Name")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PositionAccuracy")]
        public int PositionAccuracy { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Raim")]
        public int Raim { get; set; }

        private System.DateTime _timesent;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "TimeSent")]
        public System.DateTime TimeSent
        {
            get
            {
                return this._timesent;
            }
            set
            {
                this._timesent = value;
            }
        }

        /// <summary>
        /// Read as int, so a decimal value in these elements throws during deserialization and
        /// fails the whole list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "X")]
        public int X { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Y")]
        public int Y { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "BaseStationMMSI")]
        public string BaseStationMMSI { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "BlueSign")]
        public int BlueSign { get; set; }

        private double _cog;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "COG")]
        public double COG
        {
            get
            {
                return this._cog;
            }
            set
            {
                this._cog = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CountryCode")]
        public string CountryCode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "HazardousCargo")]
        public int HazardousCargo { get; set; }

        /// <summary>
        /// Nullable, so it stays null when the element is missing or carries xsi:nil="true", unlike
        /// the int and double properties, which fall back to 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IsUpStream")]
        public System.Nullable<bool> IsUpStream { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "M24_Type")]
        public int M24_Type { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "M5_Type")]
        public int M5_Type { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "M810_Type")]
        public int M810_Type { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "POSREF_A")]
        public int POSREF_A { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "POSREF_B")]
        public int POSREF_B { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "POSREF_C")]
        public int POSREF_C { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "POSREF_D")]
        public int POSREF_D { get; set; }

        private double _rkm;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "RKM")]
        public double RKM
        {
            get
            {
                return this._rkm;
            }
            set
            {
                this._rkm = value;
            }
        }

        private double _rot;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ROT")]
        public double ROT
        {
            get
            {
                return this._rot;
            }
            set
            {
                this._rot = value;
            }
        }

        /// <summary>
        /// Stores the value exactly as sent; no range check or unit conversion happens in this
        /// class.
        /// </summary>
        private double _sog;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "SOG")]
        public double SOG
        {
            get
            {
                return this._sog;
            }
            set
            {
                this._sog = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Transponder")]
        public TransponderType Transponder { get; set; }

        private double _trueHeading;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "TrueHeading")]
        public double TrueHeading
        {
            get
            {
                return this._trueHeading;
            }
            set
            {
                this._trueHeading = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "WaterwayCode")]
        public string WaterwayCode { get; set; }


        [System.Xml.Serialization.XmlElementAttribute(ElementName = "AisVersion")]
        public string AisVersion { get; set; }

        private double _avgSpeed;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "AvgSpeed")]
        public double AvgSpeed
        {
            get
            {
                return this._avgSpeed;
            }
            set
            {
                this._avgSpeed = value;
            }
        }

        private double _beam;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Beam")]
        public double Beam
        {
            get
            {
                return this._beam;
            }
            set
            {
                this._beam = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CalculatedDimension")]
        public string CalculatedDimension { get; set; }

        private double _calculatedDraught;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CalculatedDraught")]
        public double CalculatedDraught
        {
            get
            {
                return this._calculatedDraught;
            }
            set
            {
                this._calculatedDraught = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CallSign")]
        public string CallSign { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Crew")]
        public int Crew { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Destination")]
        public string Destination { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DTE")]
        public int DTE { get; set; }

        private System.DateTime _eta;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ETA")]
        public System.DateTime ETA
        {
            get
            {
                return this._eta;
            }
            set
            {
                this._eta = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ImoNumber")]
        public string ImoNumber { get; set; }

        private double _length;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Length")]
        public double Length
        {
            get
            {
                return this._length;
            }
            set
            {
                this._length = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Loaded")]
        public int Loaded { get; set; }

        private double _M5_Draught;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "M5_Draught")]
        public double M5_Draught
        {
            get
            {
                return this._M5_Draught;
            }
            set
            {
                this._M5_Draught = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "M655_Passengers")]
        public int M655_Passengers { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "M655_ShipboardPersonnel")]
        public int M655_ShipboardPersonnel { get; set; }

        private System.DateTime _M655_TimeSent;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "M655_TimeSent")]
        public System.DateTime M655_TimeSent
        {
            get
            {
                return this._M655_TimeSent;
            }
            set
            {
                this._M655_TimeSent = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "M810_Draught")]
        public double M810_Draught { get; set; }

        private System.DateTime _M810_TimeSent;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "M810_TimeSent")]
        public System.DateTime M810_TimeSent
        {
            get
            {
                return this._M810_TimeSent;
            }
            set
            {
                this._M810_TimeSent = value;
            }
        }

        private double _MaxSpeed;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MaxSpeed")]
        public double MaxSpeed
        {
            get
            {
                return this._MaxSpeed;
            }
            set
            {
                this._MaxSpeed = value;
            }
        }

        /// <summary>
        /// An absent NavigationalStatus reads as Under_way_using_engine, the zero member, not
        /// Unkown.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "NavigationalStatus")]
        public NavigationalStatus NavigationalStatus { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "QualityCourse")]
        public int QualityCourse { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "QualityHeading")]
        public int QualityHeading { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "QualitySpeed")]
        public int QualitySpeed { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "RegionalBits")]
        public int RegionalBits { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UEVIN")]
        public string UEVIN { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UTCSecond")]
        public int UTCSecond { get; set; }
    }

    /// <summary>
    /// XmlSerializer writes and reads these enums by member name. Renaming a member breaks
    /// documents that carry the old name, while the numbers matter only for casts to and from int.
    /// </summary>
    public enum AisTargetType
    {

        BaseStation = 0,

        Ship = 1,

        AToN = 2,

        Buoy = 3,

        Unknown = 4,
    }

    /// <summary>
    /// None is -1, which makes Default the zero member; the values run from -1 to 15.
    /// </summary>
    public enum DeviceType
    {

        None = -1,

        Default = 0,

        GPS = 1,

        GNSS = 2,

        Combined_GPS_GLONASS = 3,

        Loran_C = 4,

        Chayka = 5,

        Integrated_Navigation_System = 6,

        Surveyed = 7,

        Galileo = 8,

        Not_defined_9 = 9,

        Not_defined_10 = 10,

        Not_defined_11 = 11,

        Not_defined_12 = 12,

        Not_defined_13 = 13,

        Not_defined_14 = 14,

        Not_defined_15 = 15,
    }

    /// <summary>
    /// Runs from Unkown at -1 to 15; the member names, spelled as they stand, are the text expected
    /// in the XML.
    /// </summary>
    public enum NavigationalStatus
    {

        Unkown = -1,

        Under_way_using_engine = 0,

        At_anchor = 1,

        Not_under_command = 2,

        Restricted_manoeuvrability = 3,

        Constrainted_by_her_draught = 4,

        Moored = 5,

        Aground = 6,

        Engaged_in_fishing = 7,

        Under_way_sailing = 8,

        Reserved_for_future_amendment_navigational_status_ships_carrying_category_c = 9,

        Reserved_for_future_amendment_navigational_status_ships_carrying_category_a = 10,

        Future_use = 11,

        Not_defined12 = 12,

        Not_defined13 = 13,

        Not_defined14 = 14,

        Not_defined = 15,
    }

    /// <summary>
    /// ClassA is the zero member, so it is what an absent Transponder element reads as.
    /// </summary>
    public enum TransponderType
    {

        ClassA = 0,

        ClassB = 1,
    }
}
