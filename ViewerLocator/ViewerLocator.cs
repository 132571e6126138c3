using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Teldanor.Mobile.Tools.ViewerLocator
{
    /// <summary>
    /// A class to check and handle server locator datagrams.
    /// A server locator listens on a network port and waits for a specific
    /// string to be received in a UDP datagram. The rest of the packet
    /// contains the server's IP address. This can be used by true clients
    /// to act as a simple service locator to determine to which server
    /// address they should point to.
    /// </summary>
    public class ViewerLocator
    {
        /// <summary>
        /// Sets or returns the UDP network port on which to listen.
        /// </summary>
        public int Port { get; set; }
        /// <summary>
        /// Sets or returns the service datagram UDP packet's magic string.
        /// This looks like an UUID (a GUID), which gives the application a
        /// nice degree of uniqueness.
        /// </summary>
        public string Magic { get; set; }
        /// <summary>
        /// Sets or returns the service datagram timeout in seconds.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Locator thread object. It is created by the Start method and runs
        /// the LocatorThreadFunction.
        /// </summary>
        private Thread _locatorThread = null;
        /// <summary>
        /// Is the locator thread running? This is checked by the Start method
        /// so that only one locator thread is started at a time.
        /// </summary>
        private volatile bool _threadRunning = false;
        /// <summary>
        /// Is the locator thread stopping?
        /// </summary>
        private volatile bool _threadStopping = false;
        /// <summary>
        /// Has the application found an IP? This is used to skip the OnIPNotFound call.
        /// </summary>
        private volatile bool _found = false;

        /// <summary>
        /// IP found event notifies listeners when a server IP was found.
        /// </summary>
        public event IPFound OnIPFound = null;
        /// <summary>
        /// IP not found event notifies listeners if no IP address was found.
        /// </summary>
        public event IPNotFound OnIPNotFound = null;
        /// <summary>
        /// Error notifies about an exception.
        /// </summary>
        public event Error OnError = null;

        /// <summary>
        /// Create a new locator service instance.
        /// </summary>
        public ViewerLocator()
        {
            // Defaults: wait 10 seconds for the magic string on UDP port 11000.
            this.Timeout = 10;
            this.Port = 11000;
            // This is a GUID and it is supposed to be pretty unique.
            this.Magic = "4C309A1EBAC046B3AC4344E5A3D2CBC8";
        }

        /// <summary>
        /// Start IP address locator.
        /// This method starts a separate thread which waits for a datagram to
        /// arraive. The datagram must contain the Magic UUID string and the IP
        /// address of the server.
        /// </summary>
        public void Start()
        {
            if (!this._threadRunning)
            {
                // Set before the thread starts so a Start call right after this one sees a running
                // locator. The thread clears it when it ends.
                this._threadRunning = true;
                this._locatorThread = new Thread(new ParameterizedThreadStart(ViewerLocator.LocatorThreadFunction));
                this._locatorThread.Name = "Viewer Locator Thread";
                this._locatorThread.IsBackground = true;
                this._locatorThread.Start(this);
            }
        }

        /// <summary>
        /// This is the thread function which does the actual watching.
        /// This function is called by the Start() method's new thread.
        /// </summary>
        /// <param name="instance">This object instance.</param>
        private static void LocatorThreadFunction(Object instance)
        {
            ViewerLocator _this = (ViewerLocator)instance;
            DateTime startTime = DateTime.Now;

            // Reset on each run so a finished locator can be started again.
            _this._threadRunning = true;
            _this._threadStopping = false;
            _this._found = false;
            try
            {
                while (!_this._threadStopping)
                {
                    _this.ReadUDPMessages();
                    // Checked only after each receive, which can block 2 s, so a 10 s Timeout can
                    // last about 12 s plus the 100 ms pauses.
                    if ((DateTime.Now - startTime).TotalSeconds >= _this.Timeout)
                    {
                        _this._threadStopping = true;
                    }
                    Thread.Sleep(100);
                }
                // Raised only when the timeout ends the search without a valid datagram. After an
                // exception, OnError is raised instead.
                if (!_this._found)
                {
                    if (_this.OnIPNotFound != null)
                    {
                        _this.OnIPNotFound();
                    }
                }
            }
            catch (Exception e)
            {
                if (_this.OnError != null)
                {
                    // All events run on the locator thread, not the caller's thread.
                    _this.OnError(e);
                }
            }
            // Placed after the catch so the flag is cleared however the loop ended.
            _this._threadRunning = false;
            return;
        }

        /// <summary>
        /// Read UDP datagrams from incoming packets.
        /// </summary>
        private void ReadUDPMessages()
        {
            // A fresh socket is bound each pass, so datagrams arriving during the 100 ms pause are
            // not received. If the port is taken, this throws outside the inner try and the search
            // ends through OnError.
            using (UdpClient listener = new UdpClient(this.Port))
            {
                try
                {
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, this.Port);
                    listener.Client.ReceiveTimeout = 2000;
                    // Receive blocks until a message is received or a timeout is
                    // triggere (2 seconds).
                    Byte[] bytes = listener.Receive(ref remote);
                    string message = Encoding.ASCII.GetString(bytes);
                    if (message.StartsWith(this.Magic) && message.EndsWith("\r\n"))
                    {
                        // TrimEnd removes every trailing CR and LF, not just one pair.
                        char[] trim = {'\n', '\r'};
                        string ip = message.Substring(this.Magic.Length).TrimEnd(trim);
                        if (!IPAddress.TryParse(ip, out IPAddress address))
                        {
                            // Not an address: keep waiting for the viewer's datagram.
                            return;
                        }
                        if (this.OnIPFound != null)
                        {
                            this.OnIPFound(address);
                        }
                        // Ends the loop after this pass; _found keeps OnIPNotFound from firing.
                        this._threadStopping = true;
                        this._found = true;
                    }
                }
                catch (SocketException)
                {
                    // Receive timed out or failed; the caller simply tries again.
                }
            }
        }
    }

    /// <summary>
    /// An exception notification delegate.
    /// </summary>
    public delegate void Error(Exception error);
    /// <summary>
    /// An IP address found notification delegate.
    /// </summary>
    /// <param name="ip">The found IP address.</param>
    public delegate void IPFound(IPAddress ip);
    /// <summary>
    /// An IP address not found notification delegate.
    /// </summary>
    public delegate void IPNotFound();
}
