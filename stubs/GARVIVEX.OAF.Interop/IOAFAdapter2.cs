// Stand-in for the GARVIVEX OAF host interop: the adapter interface with the context passed as key/value XML.
namespace GARVIVEX
{
    public interface IOAFAdapter2 : IOAFAdapter
    {
        string QueryFunctionality2(string contextXml, string contextId);

        bool Run2(string functionId, string contextXml, string contextId, string suggestedDisplayRectXml);

        string RequiredProperties2 { get; }
    }
}
