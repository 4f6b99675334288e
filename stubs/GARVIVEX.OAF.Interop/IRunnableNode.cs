// Stand-in for the GARVIVEX OAF host interop: the menu node the first adapter interface answers a query with (no members are used).
namespace GARVIVEX
{
    public interface IRunnableNode
    {
    }
}
