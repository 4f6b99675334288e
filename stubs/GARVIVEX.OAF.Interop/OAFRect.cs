// Stand-in for the GARVIVEX OAF host interop: the suggested display rectangle of the first adapter interface (no members are used).
namespace GARVIVEX
{
    public interface OAFRect
    {
    }
}
