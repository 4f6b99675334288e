/*
 * Handler type for the _ICSFEvents OnNotify event, receiving the context as an untyped object.
 */
namespace GARVIVEX
{
    public delegate void _ICSFEvents_OnNotifyEventHandler(object context);
}
