/*
 * Marker interface for clinical data; it declares no members to implement.
 */
namespace Dalrilio.Conduit.Framework
{
    public interface IClinicalData
    {
    }
}
