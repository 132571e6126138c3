/*
 * Fetches chart, ship and AIS target data from a viewer over HTTP and turns navigation values into
 * display text. ParseViewerData builds request paths from its normalized address and reads the XML
 * into ViewerData or TargetsData. It reports any failure through Status.WrongAddress instead of
 * throwing. TargetsDataReceiver and ViewerDataReceiver each own a ParseViewerData and a
 * three-second timer, and each tick runs one fetch through Polling.UnlessBusy. A successful fetch
 * raises DataReceived; while fetches keep failing, TimeOutHandler fires at most once per 60
 * seconds. Nothing is fetched until ViewerAddress is set, and Stop ends the polling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Timers;
using System.Net;
using System.IO;
using System.Globalization;
using Teldanor.Ecdis.Primitives;



namespace ParseViewerData
{
    /// <summary>
    /// Result of a fetch. Succes is the starting value of every result object. WrongAddress is set
    /// for any exception during the fetch, whether it comes from the network, the XML or number
    /// parsing.
    /// </summary>
    public enum Status { WrongAddress = 0, Succes = 1 }

    /// <summary>
    /// Output unit choice read by ToSogString.
    /// </summary>
    public enum SOGUnit { Knots = 0, Km = 1 }

    /// <summary>
    /// Texts the converters return instead of a formatted number.
    /// </summary>
    public static class ValueConverterDefaultValues
    {
        public static string InvalidText { get { return "Invalid"; } }
        public static string NotAvailableText { get { return "N/A"; } }
        public static string OutOfRangeText { get{return "";}}
        public static string UnknownText { get { return "Unknown"; } }

    }

    public static class Converters
    {
        /// <summary>
        /// Formats decimal degrees as degrees, minutes and seconds with a hemisphere letter. The
        /// sign picks N or S, and whole degrees and whole minutes are cut off by truncation. The
        /// remainder becomes seconds with two decimals. Example: -4.2575 gives S and 4°; 0.2575 ×
        /// 60 = 15.45, so 15'; then 0.45 × 60 = 27, printed as 04° 15' 27.00" S. The decimal
        /// separator follows the current culture.
        /// </summary>
        public static string ToLatitudeString(this double val)
        {
            string directionTxt = "N";
            int nrOfDecimals = 2;

            if (val < 0)
            {
                directionTxt = "S";
                val = -val;

            }

            //T.x
            double latitude = (int)val;
            //(T.x-T)*60,
            double latitudeMin = (val - latitude) * 60;
            //((T.x - T)* 60 - T1.x)* 60
            latitudeMin = (int)latitudeMin;
            double latitudeSec = (((val - latitude) * 60 - latitudeMin) * 60);
            // The count of zeros after the point sets the decimals of the seconds field; with
            // nrOfDecimals 2 the pattern part is 00.00.
            string end = new String('0', nrOfDecimals);
            string format = "{0:00}° {1:00}' {2:00." + end + "}\" {3}";

            return string.Format(format, latitude, latitudeMin, latitudeSec, directionTxt);

        }

        /// <summary>
        /// Uses the same truncation scheme as ToLatitudeString, with E or W taken from the sign and
        /// degrees padded to three digits. For example, 5.5 gives 005° 30' 00.00" E.
        /// </summary>
        public static string ToLongitudeString(this double val)
        {
            int nrOfDecimals = 2;
            
            string directionTxt = "E";

            if (val < 0)
            {
                directionTxt = "W";
                val = -val;
            }
            double longitude = (int)(val);
            //(T.x-T)*60,
            double longitudeMin = (val - longitude) * 60;
            //((T.x - T)* 60 - T1.x)* 60
            longitudeMin = (int)longitudeMin;
            double longitudeSec = (((val - longitude) * 60 - longitudeMin) * 60);

            string end = new String('0', nrOfDecimals);
            string format = "{0:000}° {1:00}' {2:00." + end + "}\" {3}";

            return string.Format(format, longitude, longitudeMin, longitudeSec, directionTxt);

        }

        /// <summary>
        /// Appends " m" to the number, formatted with the current culture and default precision.
        /// </summary>
        public static string ToDimensionString(this double value)
        {
            
            return value.ToString() + " m";
        }

        /// <summary>
        /// 511 is checked before the range test, so it shows as N/A instead of going to
        /// AisConst.ValidHeading. Other values that fail that test give OutOfRangeText. Valid ones
        /// print with one decimal, e.g. 87.24 gives 87.2 º.
        /// </summary>
        public static string ToHeadingString(this double value)
        {
            if (value == 511)
                return ValueConverterDefaultValues.NotAvailableText;

            if (!AisConst.ValidHeading(value))
                return ValueConverterDefaultValues.OutOfRangeText;

            return string.Format("{0:0.0} º", value);
        }

        /// <summary>
        /// 360 is the not-available value here and is tested first; everything else goes through
        /// AisConst.ValidCOG, as for heading.
        /// </summary>
        public static string ToCogString(this double value)
        {
            if (value == 360)
                return ValueConverterDefaultValues.NotAvailableText;

            if (!AisConst.ValidCOG(value))
                return ValueConverterDefaultValues.OutOfRangeText;

            return string.Format("{0:0.0} º", value);
        }

        /// <summary>
        /// 102.3 is matched exactly as the not-available value, then AisConst.ValidSOG filters the
        /// range. The unit is set to Km inside this method, so the value is printed unchanged with
        /// km/h, e.g. 12.34 gives 12.3 km/h.
        /// </summary>
        public static string ToSogString(this double value)
        {
            double dvalue = value;
            SOGUnit unit=SOGUnit.Km;

            if (dvalue == 102.3)
                return ValueConverterDefaultValues.NotAvailableText;

            if (!AisConst.ValidSOG(value))
                return ValueConverterDefaultValues.OutOfRangeText;

            string unitText = "";
            if (unit == SOGUnit.Knots)
            {
                unitText = "kn";
                dvalue = dvalue / 1.852;
            }
            else
            {
                unitText = "km/h";
            }


            return string.Format("{0:0.0} {1}", dvalue, unitText);

        }

    /// <summary>
    /// 710 is taken as not available, then AisConst.ValidROT decides; valid values print with one
    /// decimal and the unit text º/m.
    /// </summary>
    public static string ToRotString(this double value)
    {
        if (value == 710)
            return ValueConverterDefaultValues.NotAvailableText;

        if (!AisConst.ValidROT(value))
            return ValueConverterDefaultValues.OutOfRangeText;

        return string.Format("{0:0.0} {1}", value, "º/m");
    }



        /// <summary>
        /// Shows a scale denominator as a ratio, e.g. 5000 gives 1 / 5000.
        /// </summary>
        public static string ToScaleString(this int val)
        {
            return string.Format("1 / {0}", val);
        }

    }
    /// <summary>
    /// Fetches data from one viewer address. Each call to GetViewerData or GetTargetsData makes
    /// fresh requests and returns a new result object, without throwing for request or parse
    /// errors. The xdoc field holds the document of the latest call.
    /// </summary>
    public class ParseViewerData
    {
        XDocument xdoc;
        private string _viewerAddress;
        public string ViewerAddress
        {
            get
            {
                return _viewerAddress;
            }
            set
            {
                if (value != null)
                {
                    if (value.StartsWith("http://") || value.StartsWith("https://"))
                    {
                        _viewerAddress = value;
                    }
                    else
                        _viewerAddress = "http://" + value;
                }
            }
        }

        public ParseViewerData()
        {
            
        }



        /// <summary>
        /// Requests /Info/{width}/{height} from the address and fills a ViewerData from the reply.
        /// Width and height go into ChartInfo before the request, so even a failed result carries
        /// the requested size, which ViewerDataReceiver compares against its current size. On any
        /// exception the partly filled object is returned with Status WrongAddress, and fields read
        /// before the failure keep their values.
        /// </summary>
        public ViewerData GetViewerData(int width, int height)
        {
            ViewerData newviewerdata = new ViewerData();
            // Room for three chart entries; a fourth child under Charts indexes past the array,
            // and the catch then marks the result WrongAddress.
            newviewerdata.Charts = new string[3];
            try
            {
                newviewerdata.ChartInfo.Width = width;
                newviewerdata.ChartInfo.Height = height;
                xdoc = XDocument.Load(_viewerAddress + @"/Info/" + width.ToString() + @"/" + height.ToString());

                // Elements are matched by local name only, so the document's namespace does not
                // matter. The query is lazy and only runs in the loop at the end.
                IEnumerable<XElement> chartslist =
                    from el in xdoc.Descendants()
                    where el.Name.LocalName == "Charts"
                    select el;

                //get all vales within tag ChartInfo
                foreach (XElement p in  from el in  (xdoc.Descendants()).Where(a => a.Name.LocalName == "ChartInfo")
                         from e in  el.Elements()
                         select e)
                {
                    // Children with other names are skipped. Decimal values use the invariant
                    // culture, so a point is the separator whatever the device setting; Scale and
                    // ChartDateTime are parsed with the current culture.
                    switch (p.Name.LocalName)
                    { 
                        case   "CenterLatitude": 
                            newviewerdata.ChartInfo.CenterLatitude=double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;

                        case "CenterLongitude": 
                            newviewerdata.ChartInfo.CenterLongitude = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;
                        case "Scale":
                            newviewerdata.ChartInfo.Scale = int.Parse(p.Value);
                            break;
                        case "Rotation": 
                            newviewerdata.ChartInfo.Rotation = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;
                        case "ChartDateTime": 
                            newviewerdata.ChartInfo.ChartDateTime = DateTime.Parse(p.Value);
                            break;
                    }
                }

                //get all vales within tag ShipInfo

                foreach (XElement p in (xdoc.Descendants()).Where(a => a.Name.LocalName == "ShipInfo").Elements())
                {
                    // Uses the same name-based mapping for the ShipInfo children. A child that
                    // appears twice overwrites the earlier value, and a missing one leaves its
                    // property at the default.
                    switch (p.Name.LocalName)
                    {
                        case "MMSI":
                            newviewerdata.ShipInfo.MMSI = p.Value;
                            break;

                        case "Name":
                            newviewerdata.ShipInfo.Name = p.Value;
                            break;
                        case "Latitude":
                            newviewerdata.ShipInfo.Latitude = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;
                        case "Longitude":
                            newviewerdata.ShipInfo.Longitude = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;
                        case "COG":
                            newviewerdata.ShipInfo.COG = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;
                        case "Heading":
                            newviewerdata.ShipInfo.Heading = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;
                        case "SOG":
                            newviewerdata.ShipInfo.SOG = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;
                        case "ROT":
                            newviewerdata.ShipInfo.ROT = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;
                        case "ImoType":
                            newviewerdata.ShipInfo.ImoType = int.Parse(p.Value);
                            break;
                        case "ERIType":
                            newviewerdata.ShipInfo.ERIType = int.Parse(p.Value);
                            break;
                        case "Length":
                            newviewerdata.ShipInfo.Length = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;
                        case "Width":
                            newviewerdata.ShipInfo.Width = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;
                        case "Height":
                            newviewerdata.ShipInfo.Height = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            break;
                    }
                }

                // Copies the text of every child of every Charts element into Charts, in document
                // order.
                int counter = 0;

                foreach (var ch in chartslist.Elements())
                {
                    newviewerdata.Charts[counter] = ch.Value;
                    counter++;
                }
               
            }
            catch (Exception)
            {
                newviewerdata.Status = Status.WrongAddress;
            }
            return newviewerdata;

        }

        /// <summary>
        /// Requests /Targets and deserializes the body with XmlSerializer into a list of
        /// AisShipDetail. The serializer's default namespace must match the namespace on the
        /// response elements, and for a List the root is read under the default name
        /// ArrayOfAisShipDetail. A mismatch throws, and the result comes back as WrongAddress with
        /// the empty list from the TargetsData constructor.
        /// </summary>
        public TargetsData GetTargetsData()
        {
            


            TargetsData newTargetsData = new TargetsData();
            try
            {
                xdoc = XDocument.Load(_viewerAddress + @"/Targets");
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(_viewerAddress + @"/Targets"));
                request.ContentType = "application/json";
                request.Method = "GET";


                using (WebResponse response = request.GetResponse())
                {
                    using (Stream responseStream = response.GetResponseStream())
                    {

                        System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(List<ShipDetails.AisShipDetail>), "http://schemas.datacontract.org/2004/07/Teldanor.ViewerTracker.droid.AugmentedReality.ShipDetails");


                        StreamReader streamReader = new StreamReader(responseStream);
                        newTargetsData.Targets = (List<ShipDetails.AisShipDetail>)xmlSerializer.Deserialize(streamReader);

                        // Closing the reader also closes the response stream; the using blocks
                        // then dispose the stream and the response.
                        streamReader.Close();
                        newTargetsData.Status = Status.Succes;
                    }
                }

            }
            catch (Exception)
            {
                newTargetsData.Status = Status.WrongAddress;
            }
            return newTargetsData;
        }

    }

    /// <summary>
    /// Result of GetTargetsData. Targets starts as an empty list and Status as Succes, so a caller
    /// can read both without null checks unless they are reassigned.
    /// </summary>
    public class TargetsData
    {
        public Status Status { get; set; }

        public TargetsData()
        {
            Targets = new List<ShipDetails.AisShipDetail>();
            this.Status = Status.Succes;
        }

        public List<ShipDetails.AisShipDetail> Targets { get; set; }

    }

    

    static class Polling
    {
        // runs the poll unless the last one, still running, holds the gate: a poll that outlasts the interval is not overlapped by the next
        public static void UnlessBusy(object gate, Action poll)
        {
            if (!System.Threading.Monitor.TryEnter(gate))
                return;
            // TryEnter returns at once without waiting. The finally releases the gate even when
            // poll throws, so one failing poll does not block every later tick.
            try
            {
                poll();
            }
            finally
            {
                System.Threading.Monitor.Exit(gate);
            }
        }
    }

    /// <summary>
    /// Polls GetTargetsData every three seconds on timer threads. The constructor starts the timer,
    /// so ticks begin at construction but only fetch once ViewerAddress is non-empty. DataReceived
    /// is raised with the TargetsData as sender, not this receiver. TimeOutHandler's sender is the
    /// receiver, and both events run on the timer thread.
    /// </summary>
    public class TargetsDataReceiver
    {
        private DateTime lastreceived;
        private int _width;
        private int _height;
        private string _viewerAddress;
        private TargetsData _targetsData;

        public event EventHandler DataReceived;
        public event EventHandler TimeOutHandler;

        public string ViewerAddress
        {
            get
            {
                return _viewerAddress;
            }
            // Setting the address backdates lastreceived by the timeout, so a failing first poll
            // raises TimeOutHandler at once. Set at time t, lastreceived is t−60 s, and a failed
            // poll at t+3 s sees t−60+60 = t ≤ t+3. A null value clears this receiver's copy,
            // which stops fetching, while the parser keeps its old address.
            set
            {
                _viewerAddress = value;
                lastreceived = DateTime.Now.AddSeconds(-_timeOut);
                _parseViewerData.ViewerAddress = _viewerAddress;
            }
        }

        private ParseViewerData _parseViewerData = new ParseViewerData();
        /// <summary>
        /// System.Timers.Timer with a 3000 ms interval. Elapsed runs on thread-pool threads, so a
        /// tick can arrive while a poll is still running; each tick therefore goes through the
        /// _polling gate.
        /// </summary>
        private Timer _timer = new Timer(3000);
        private readonly object _polling = new object();
        private int _timeOut = 60;
        public TargetsDataReceiver()
        {
            _timeOut = 60;
            lastreceived = DateTime.Now.AddSeconds(-_timeOut);
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            _timer.Start();
        }

        /// <summary>
        /// Takes its arguments as object; the ElapsedEventHandler delegate accepts this through
        /// parameter contravariance.
        /// </summary>
        void _timer_Elapsed(object sender, object e)
        {
            Polling.UnlessBusy(_polling, GetTargetsData);
        }

        //stops the polling, when the screen that reads the targets is closed
        public void Stop()
        {
            // A poll already running is not waited for; it still finishes and can still raise
            // events.
            _timer.Stop();
        }

        private void GetTargetsData()
        {
            if (!string.IsNullOrEmpty(_viewerAddress))
            {
                //data gets retrieved here

                _targetsData = _parseViewerData.GetTargetsData();

                if (_targetsData != null && _targetsData.Status == Status.Succes)
                {
                    lastreceived = DateTime.Now;
                    if (DataReceived != null)
                    {
                        DataReceived(_targetsData, EventArgs.Empty);
                    }
                }
                else
                {
                    // While fetches fail, TimeOutHandler fires once the last success or last
                    // timeout is at least 60 s old. Resetting lastreceived here spaces repeated
                    // timeouts 60 s apart.
                    if (lastreceived.AddSeconds(_timeOut) <= DateTime.Now)
                    {
                        lastreceived = DateTime.Now;
                        if (TimeOutHandler != null)
                        {
                            TimeOutHandler(this, EventArgs.Empty);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// The latest result, successful or not, or null before the first fetch; it is replaced on
        /// the timer thread.
        /// </summary>
        public TargetsData TargetsData
        {
            get
            {
                return _targetsData;
            }
        }
    }








    /// <summary>
    /// Charts stays null until GetViewerData assigns its three-slot array. ChartInfo and ShipInfo
    /// are created here so the parser can set their properties directly.
    /// </summary>
    public class ViewerData
    {
        public Status Status { get; set; }

        public ViewerData()
        {


            this.ChartInfo = new ChartInfo();
            this.ShipInfo = new ShipInfo();
            this.Status = Status.Succes;

        }
        public ChartInfo ChartInfo { get; set; }
        public ShipInfo ShipInfo { get; set; }
        public string[] Charts { get; set; }
    }

    /// <summary>
    /// Filled from the children of the ShipInfo element by GetViewerData; MMSI is kept as text.
    /// </summary>
    public class ShipInfo
    {
        public string MMSI { get; set; }
        public string Name { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double COG { get; set; }
        public double Heading { get; set; }
        public double SOG { get; set; }
        public double ROT { get; set; }
        public int XPosRelativeChart { get; set; }
        public int YPosRelativeChart { get; set; }
        public int ImoType { get; set; }
        public int ERIType { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }


    }

    /// <summary>
    /// Width and Height are the requested image size copied in by GetViewerData, not read from the
    /// XML; the other properties come from ChartInfo children.
    /// </summary>
    public class ChartInfo
    {
        public double CenterLatitude { get; set; }
        public double CenterLongitude { get; set; }
        public int Scale { get; set; }
        public double Rotation { get; set; }
        public DateTime ChartDateTime { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

    }

    /// <summary>
    /// Uses the same polling, address and timeout scheme as TargetsDataReceiver, for chart data
    /// requested at the current screen size.
    /// </summary>
    public class ViewerDataReceiver
    {
        private DateTime lastreceived;
        private int _width;
        private int _height;
        private string _viewerAddress;
        private ViewerData _viewerData;

        public event EventHandler DataReceived;
        public event EventHandler TimeOutHandler;

        public string ViewerAddress
        {
            get
            {
                return _viewerAddress;
            }
            set
            {
                _viewerAddress = value;
                lastreceived = DateTime.Now.AddSeconds(-_timeOut);
                _parseViewerData.ViewerAddress = _viewerAddress;
            }
        }
        private ParseViewerData _parseViewerData = new ParseViewerData();
        private Timer _timer = new Timer(3000);
        private readonly object _polling = new object();
        private int _timeOut = 60;

        public ViewerDataReceiver()
        {
            _timeOut = 60;
            lastreceived = DateTime.Now.AddSeconds(-_timeOut);
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            _timer.Start();
        }

        //gets the screen dimensions from the phone
        public void SetScreenDimension(int width, int height)
        {

            // Stops the timer, stores the size and fetches once right away on the calling thread,
            // so the caller waits for that request. The timer is then restarted, which also
            // restarts its three-second interval.
            _timer.Stop();
            _width = width;
            _height = height;
            GetViewerData();
            _timer.Start();
        }

        void _timer_Elapsed(object sender, object e)
        {
            Polling.UnlessBusy(_polling, GetViewerData);
        }

        //stops the polling, when the screen that shows the charts is closed
        public void Stop()
        {
            _timer.Stop();
        }
        private void GetViewerData()
        {
            if (!string.IsNullOrEmpty(_viewerAddress))
            {
                //data gets retrieved here
                
                _viewerData = _parseViewerData.GetViewerData(_width,_height);

                if (_viewerData != null && _viewerData.Status==Status.Succes)
                {
                    lastreceived = DateTime.Now;
                    // A result is passed on only when its requested size equals the current one.
                    // For example, a poll started at 480×800 that finishes after
                    // SetScreenDimension(800, 480) still updates lastreceived and ViewerData but
                    // raises no event.
                    if (DataReceived != null && _viewerData.ChartInfo.Width == _width && _viewerData.ChartInfo.Height == _height)
                    {
                        DataReceived(_viewerData, EventArgs.Empty);
                    }
                }
                else
                {
                    if (lastreceived.AddSeconds(_timeOut) <= DateTime.Now)
                    {
                        lastreceived = DateTime.Now;
                        if (TimeOutHandler != null)
                        {
                            TimeOutHandler(this, EventArgs.Empty);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// The latest result, including failed ones and ones held back for a size mismatch.
        /// </summary>
        public ViewerData ViewerData
        {
            get
            {
                return _viewerData;
            }
        }


    }




}
