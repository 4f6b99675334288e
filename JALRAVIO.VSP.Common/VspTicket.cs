namespace JALRAVIO.VSP.Common
{
    /// <summary>
    /// This class represents the consumed VSP service ticket and encapsulates the relevant information needed for authentication.
    /// </summary>
    public class VspTicket
    {
        public string Cookie { get; private set; }
        public string PingUrl { get; private set; }

        /// <summary>
        /// Empty strings, not null, so both values can be read without null checks.
        /// </summary>
        public VspTicket()
        {
            this.Cookie = string.Empty;
            this.PingUrl = string.Empty;
        }

        /// <summary>
        /// Values are stored unchecked, so null passes through.
        /// </summary>
        public VspTicket(string cookie, string pingUrl)
        {
            this.Cookie = cookie;
            this.PingUrl = pingUrl;
        }
    }
}
