using System;

namespace Teldanor.ViewerTracker.droid.AugmentedReality.ShipDetails
{
	/// <summary>
	/// Two members only; ClassA is 0 and so the default, meaning a new AisShipDetail reports ClassA
	/// until Transponder is set.
	/// </summary>
	public enum TransponderType
	{
		ClassA = 0,
		ClassB = 1,
	}

	/// <summary>
	/// BaseStation is 0 and so the default for a new detail; Unknown must be assigned explicitly to
	/// mark an unidentified source.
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
    /// Members 0 to 15 name every value a four-bit field can hold, so a cast from such a field
    /// always lands on a named member. None (-1) lies outside that range and can only be assigned,
    /// never decoded. A new detail starts at Default (0), not None.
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
        Not_defined_9 =9,
        Not_defined_10 = 10,
        Not_defined_11 = 11,
        Not_defined_12 = 12,
        Not_defined_13 = 13,
        Not_defined_14 = 14,
        Not_defined_15 = 15
    }

    /// <summary>
    /// Same shape as DeviceType: 0 to 15 cover a four-bit status field and Unkown (-1) is reachable
    /// only by assignment. The default, 0, is Under_way_using_engine, so a detail whose status was
    /// never set reads as under way rather than unknown.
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
        Not_defined = 15
    }


    /// <summary>
    /// Plain data holder for one AIS target. Every setter stores its value as given, with no range
    /// check, unit conversion or sentinel handling, so values such as -910, -1 or 511 named in the
    /// comments below exist only if the code filling this object writes them. Unset DateTime
    /// members stay at DateTime.MinValue, doubles at 0, strings at null.
    /// </summary>
    public class AisShipDetail
    {
        double _straightDistanceFromLocation;
        DateTime _lastseen;
        double _latitude;
        double _longitude;
        DateTime _timesent;
        double _cog;
        double _rkm;
        double _rot;
        double _sog;
        double _trueHeading;
        double _avgSpeed;
        double _beam;
        double _calculatedDraught;
        DateTime _eta;
        double _length;
        double _M5_Draught;
        DateTime _M655_TimeSent;
        DateTime _M810_TimeSent;
        double _MaxSpeed;

        public AisShipDetail()
        {
        }
        public double straightDistanceFromLocation
        {
            get
            {
                return _straightDistanceFromLocation;
            }
            set 
            {
                _straightDistanceFromLocation = value;
            }
        }

        #region "AIS Data Fields"  //the basic data from AIS message
        /// <summary>
        /// Virtual, so a derived type can compute or override the target type instead of storing
        /// it.
        /// </summary>
        public virtual AisTargetType AisTargetType { get; set; } //identifies source of the target data.
        public string Comment { get; set; } //This field is mainly used by type B transponders  to educate the operator on reduced feature set available.
        public Int32 CommunicationState { get; set; } //ITU V.300 Series indicates transmission and reception status
        public DeviceType DeviceType { get; set; } //Indicates the type of localisation device
        public string Dimensions { get; set; }  //string representation of the target dimensions
        /// <summary>
        /// DateTime.MinValue until set, so any age computed against the current time treats a
        /// never-updated target as the oldest possible.
        /// </summary>
        public DateTime LastSeen //date and time the position data was last updated
        {
            get
            {
                return _lastseen;
            }
            set
            {
                _lastseen = value;
            }
        } //not part of AIS message.
        public double Latitude
        {
            get
            {
                return _latitude;
            }
            set
            {
                _latitude = value;
            }
        }  //latitude of the target in degrees. Degrees north of equator, negative value indicate south of equator.
        public double Longitude
        {
            get
            {
                return _longitude;
            }
            set
            {
                _longitude = value;
            }
        }  //longitude of the target in degrees. Degrees east of prime meridian, negative values are west of prime meridian.
        public string MMSI { get; set; } //MMSI of the target
        public string Name { get; set; } //AIS display name of the target
        public Int32 PositionAccuracy { get; set; } //Differential GPS position accuracy.
        /// <summary>
        /// RAIM flag of electronic position fixing device
        /// </summary>
        public Int32 Raim { get; set; }
        public DateTime TimeSent  //timestamp for relative date and time when the AIS target transmitted its message.
        {
            get
            {
                return _timesent;
            }
            set
            {
                _timesent = value;
            }
        }
        public Int32 X { get; set; } //X-coordinates on the screen for projecting this target.
        public Int32 Y { get; set; } //Y-coordinates on the screen for projecting this target
        #endregion
        #region "Additional AIS Meta/Derived Fields"
        public string BaseStationMMSI { get; set; } //Gets or sets the base station mmsi. When using multiple radio channels the base station messages are separated from the mobile station messages. In this parameter we store the corresponding base station mmsi to a certain target.
        public Int32 BlueSign { get; set; } //Gets or sets the blue sign.
        /// <summary>
        /// The default 0 is also a valid northward course, so an unset value and true north cannot
        /// be told apart unless the filler writes the sentinel.
        /// </summary>
        public double COG  //Gets or sets the COG  (course over ground). If not available, returns degrees below -360° as -910°.
        {
            get
            {
                return _cog;
            }
            set
            {
                _cog = value;
            }
        }
        public string CountryCode { get; set; } //Gets or sets the country code. (three digits from AIS)
        public Int32 HazardousCargo { get; set; } //Gets or sets the hazardous cargo.
        /// <summary>
        /// Flag indicating whether target is upstream from your current position.
        /// Null if there is no location available
        /// </summary>
        public Boolean? IsUpStream { get; set; }
        public Int32 M24_Type { get; set; } //1 for Part A, 2 for Part B
        public Int32 M5_Type { get; set; } //Gets or sets the M5 type. Needed for the ship markers calculation.
        public Int32 M810_Type { get; set; } //Gets or sets the type of the M8 and M10 (message 8 and message 10) . Needed for the ship markers calculation.
        public Int32 POSREF_A { get; set; } //Gets or sets the POSREF A.
        public Int32 POSREF_B { get; set; } //Gets or sets the POSREF B.
        public Int32 POSREF_C { get; set; } //Gets or sets the POSREF C.
        public Int32 POSREF_D { get; set; } //Gets or sets the RPOSREF D.
        public double RKM  //Gets or sets the RKM.
        {
            get
            {
                return _rkm;
            }
            set
            {
                _rkm = value;
            }
        }
        /// <summary>
        /// Default 0 means no turn, indistinguishable from an unset rate unless the sentinel is
        /// written.
        /// </summary>
        public double ROT  //Gets or sets the degrees per minute of turning. If not available, returns degrees below -360° as -910°.
        {
            get
            {
                return _rot;
            }
            set
            {
                _rot = value;
            }
        }
        /// <summary>
        /// Default 0, not -1, so a speed that was never set reads as stationary rather than
        /// unavailable.
        /// </summary>
        public double SOG // Gets or sets the speed over ground in meters per seconds. -1 : NA, 
        {
            get
            {
                return _sog;
            }
            set
            {
                _sog = value;
            }
        }
        public TransponderType Transponder { get; set; } //Gets or sets the transponder type. 0=Class A , Otherwise class B
        /// <summary>
        /// Default 0, not 511, so an unset heading reads as due north; consumers that test for 511
        /// only see it if it was assigned.
        /// </summary>
        public double TrueHeading  //Gets or sets the true heading. 0 – 359 (511: indicates not available = default) HDT transceiver heading
        {
            get
            {
                return _trueHeading;
            }
            set
            {
                _trueHeading = value;
            }
        }
        public string WaterwayCode { get; set; } //Gets or sets the waterway code. (generated from AIS position?)
        #endregion
        #region "EXTENDED AIS DATA FIELDS"
        public string AisVersion { get; set; } //Gets or sets the version of AIS recomendation (extended AIS data)
        public double AvgSpeed //Returns Average speed of taget
        {
            get
            {
                return _avgSpeed;
            }
            set
            {
                _avgSpeed = value;
            }
        }
        public double Beam //Gets or sets the Beam (width of the ship in meters? Only for extended AIS data.)
        {
            get
            {
                return _beam;
            }
            set
            {
                _beam = value;
            }
        }
        ///<summary>For testing purposes only- issues with improperly transmitted dimensions</summary>
        public string CalculatedDimension { get; set; }
        /// <summary>
        /// Gets or sets the calculated draught of the target as (m5-d)/25
        /// Needed for the ship markers.
        /// </summary>
        public double CalculatedDraught {
            get
            {
                return _calculatedDraught;
            }
            set
            {
                _calculatedDraught = value;
            }
                
        }
        public string CallSign { get; set; } //Gets or sets the call sign. (only in extended AIS data)
        public Int32 Crew { get; set; } //Gets or sets the crew members. (only in extended AIS data)
        public string Destination { get; set; } //Gets or sets the destination. (only in extended AIS data)
        public Int32 DTE { get; set; } //Data Terminal Equipment (DTE) indicator used by class A. 0=available, 1 = If the DTE flag is low (0) the station accepts message 5 and message 24. Otherwise messages 5 and message 24 are discarded
        public DateTime ETA //Gets or sets the estimated time of arrival (ETA). (only in extended AIS data)
        {
            get
            {
                return _eta;
            }
            set
            {
                _eta = value;
            }
        }
        public string ImoNumber { get; set; }//Gets or sets the IMO number. (only in extended AIS data)
        public double Length  //Gets or sets the Length (length of the ship in meters? Only for extended AIS data.)
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }
        /// <summary>
        /// Here 0 covers both unladen and unknown, so it cannot by itself signal an empty ship.
        /// </summary>
        public Int32 Loaded { get; set; }//0 = unladen , 1= load, returns not available (=0 - default) if no load or load unknown
        public double M5_Draught //returned parameter is in meters and not divided by 10 as in the AIS specification.
        {
            get
            {
                return _M5_Draught;
            }
            set
            {
                _M5_Draught = value;
            }
        }
        public Int32 M655_Passengers { get; set; } //Gets or sets the passengers. (in the message 6 to 55 group)
        public Int32 M655_ShipboardPersonnel { get; set; } //Gets or sets the shipboard personnel. (in the message 6 to 55 group)
        public DateTime M655_TimeSent //Message 65 to 55 group general timestamp variable.
        {
            get
            {
                return _M655_TimeSent;
            }
            set
            {
                _M655_TimeSent = value;
            }
        }
        public double M810_Draught { get; set; } //Gets or sets the M8 and M10 (message 8 and message 10) draught.
        public DateTime M810_TimeSent //Message 8,or 10 timestamp variable.
        {
            get
            {
                return _M810_TimeSent;
            }
            set
            {
                _M810_TimeSent = value;
            }
        }
        public double MaxSpeed //Gets or sets the maximum speed.
        {
            get
            {
                return _MaxSpeed;
            }
            set
            {
                _MaxSpeed = value;
            }
        }
        /// <summary>
        /// Left unset this holds 0 (Under_way_using_engine), not -1.
        /// </summary>
        public NavigationalStatus NavigationalStatus { get; set; } // Gets or sets the navigational status in AIS messages 1, 2 and 3. (-1 : NA)
        public Int32 QualityCourse { get; set; } //Returns quality of information bits from sensors
        public Int32 QualityHeading { get; set; } //Returns quality of information bits from sensors
        public Int32 QualitySpeed { get; set; } //Returns quality of information bits from sensors
        public Int32 RegionalBits { get; set; } //Gets or sets the regional application bits.
        public string UEVIN { get; set; } //Gets or sets the Unique Ship Identifier (UEVIN)
        /// <summary>
        /// Stored as given; nothing here limits it to 0 to 59.
        /// </summary>
        public Int32 UTCSecond { get; set; } //Gets or sets the UTC Second (0 – 59). The time corresponding to the UTC timestamp
        #endregion
    }
}
