// Stand-in for the GARVIVEX OAF host interop: the activation context object of the first adapter interface (no members are used).
namespace GARVIVEX
{
    public interface OAFCtx
    {
    }
}
