// Stand-in for the IMAPI2 interop: the progress callback of a burn.
namespace IMAPI2.Interop
{
    public delegate void DiscFormat2Data_EventsHandler(object sender, object args);
}
