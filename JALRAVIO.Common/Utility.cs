namespace JALRAVIO.Common
{
    /// <summary>
    /// Common helpers; the MediaManager only names this type in an alias.
    /// </summary>
    public static class Utility
    {
    }
}
