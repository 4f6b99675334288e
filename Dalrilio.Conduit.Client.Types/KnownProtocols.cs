/*
 * Holds two URI scheme prefixes, each ending with "://".
 */
namespace Dalrilio.Conduit.Client.Types {

  public static class KnownProtocols {
    public static readonly string Dalrilio = "dalrilio://";
    public static readonly string Https = "https://";
  }
}
