// Stand-in for the IMAPI2 interop: the disc recorder the burner is given (the real one is a COM object of IMAPI2).
namespace IMAPI2.Interop
{
    public interface IDiscRecorder2
    {
    }
}
