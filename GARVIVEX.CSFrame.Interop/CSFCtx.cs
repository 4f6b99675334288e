using System.Runtime.InteropServices;

namespace GARVIVEX
{
    /// <summary>
    /// The CSFCtx coclass interface: the context property bag ICSFCtx, created as CSFCtxClass.
    /// </summary>
    [ComImport]
    [Guid("6FC0ED47-70DA-4D45-A422-BF0B963B92F4")]
    [CoClass(typeof(CSFCtxClass))]
    public interface CSFCtx : ICSFCtx
    {
    }
}
