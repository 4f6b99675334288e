/*
 * Lists the HTTP methods. WebClient.Request sends the member name as the request verb.
 */
namespace JALRAVIO.Common
{
    public enum RequestMethod
    {
        GET
    }
}
