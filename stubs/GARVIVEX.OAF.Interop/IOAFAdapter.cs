// Stand-in for the GARVIVEX OAF host interop: the adapter interface the host calls on a plug-in, written from the plug-in's members.
namespace GARVIVEX
{
    public interface IOAFAdapter
    {
        void Initialize(string launchArguments);

        string GetUniqueId();

        short GetNumRunningInstances();

        void Activate();

        void OnQuit(string contextId);

        OAFCtx GetRequiredProperties();

        IRunnableNode QueryFunctionality(OAFCtx ipActivationCtx, string iLauncherId);

        bool Run(string iFunctionId, OAFCtx ipActivationCtx, string iLauncherId, OAFRect ipSuggestedDisplayRect);
    }
}
