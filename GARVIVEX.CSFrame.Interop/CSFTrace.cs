namespace GARVIVEX
{
    /// <summary>
    /// The CSFTrace coclass interface: ICSFTrace, implemented by CSFTraceClass.
    /// </summary>
    public interface CSFTrace : ICSFTrace
    {
    }
}
