/*
 * Handler type for the ICSFEvents OnNotify event, receiving the context as CSFCtx.
 */
namespace GARVIVEX
{
    public delegate void ICSFEvents_OnNotifyEventHandler(CSFCtx context);
}
