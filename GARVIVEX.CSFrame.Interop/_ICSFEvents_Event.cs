using System.Runtime.InteropServices;

namespace GARVIVEX
{
    /// <summary>
    /// The .NET event interface of the source interface _ICSFEvents; _ICSFEvents_EventProvider connects its OnSurvey and OnNotify events
    /// to the COM connection point. CSFClass lists it without declaring events, so it declares none here.
    /// </summary>
    [ComEventInterface(typeof(_ICSFEvents), typeof(_ICSFEvents_EventProvider))]
    public interface _ICSFEvents_Event
    {
    }
}
