using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Tracing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Runtime;

namespace GARVIVEX
{
    /// <summary>
    /// 
    ///  _ICSFEvents Event Wrapper class
    /// 
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)]
    public sealed class _ICSFEvents_SinkHelper : _ICSFEvents
    {
        public _ICSFEvents_OnSurveyEventHandler m_OnSurveyDelegate;
        public _ICSFEvents_OnNotifyEventHandler m_OnNotifyDelegate;
        /// <summary>
        /// Set after Advise returns, and passed back to Unadvise when the handler is removed.
        /// </summary>
        public int m_dwCookie;

// Interface: _ICSFEvents 
  public void OnSurvey()
  {
    // Each helper carries only the delegate of the event it was created for, so the other callback
    // finds null and does nothing.
    if (m_OnSurveyDelegate != null) m_OnSurveyDelegate();
  }
  public void OnNotify(System.Object context)
  {
    if (m_OnNotifyDelegate != null) m_OnNotifyDelegate(context);
  }

// Constructor
 internal _ICSFEvents_SinkHelper()
  {
    // The provider fills the cookie and one delegate after Advise, which is why these fields are
    // public.
    m_dwCookie = 0;
    m_OnSurveyDelegate = null;
    m_OnNotifyDelegate = null;
  }


 }






   /// <summary>
   /// 
   ///  Event Wrapper class
   /// 
   /// </summary>
 internal sealed partial class _ICSFEvents_EventProvider : _ICSFEvents_Event, IDisposable
 {
    /// <summary>
    /// Held weakly so the provider does not keep the COM source alive. Init reads Target, so the
    /// first add must happen while the container is still reachable.
    /// </summary>
    private System.WeakReference m_wkConnectionPointContainer;
    /// <summary>
    /// Holds one sink helper per subscribed delegate, across both events.
    /// </summary>
    private System.Collections.ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// This is null until the first add and again after the last sink is removed. Add uses it as
    /// the signal to run Init.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;


//  _ICSFEvents Event Wrapper Methods for Event _ICSFEvents
  private void Init()
  {
    IConnectionPoint tmpConnectionPoint = null;
    // This IID selects the outgoing interface whose connection point is looked up. It must be the
    // IID of _ICSFEvents, the interface the sink helpers here implement.
    Guid tmpIID = new Guid(0xcb3a8add, 0xaee4, 0x44e5, 0xba, 0x6f, 0x1e, 0xfa, 0x22, 0xc6, 0x40, 0xac);
    ((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
    m_ConnectionPoint = tmpConnectionPoint;
    // Init only runs while the connection point is null, and the list is null at those times too,
    // so replacing it never discards live sinks.
    m_aEventSinkHelpers = new System.Collections.ArrayList();
  }
  public event _ICSFEvents_OnSurveyEventHandler OnSurvey
  {
  add
  {
    // Both events share the helper list and the connection point, so every add and remove takes
    // the same lock on this provider.
    lock(this)
    {
      if (m_ConnectionPoint == null) Init();
      int dwCookie = 0;
      _ICSFEvents_SinkHelper wrapper = new _ICSFEvents_SinkHelper();
      // Advise runs before the wrapper is added to the list, so if it throws, no entry is left to
      // unadvise. The delegate is assigned after Advise, and a callback arriving in between finds
      // it null and is dropped.
      m_ConnectionPoint.Advise(wrapper, out dwCookie);
      wrapper.m_dwCookie = dwCookie;
      wrapper.m_OnSurveyDelegate = value;
      m_aEventSinkHelpers.Add(wrapper);
    }
  }
  remove
  {
    lock(this)
    {
      // A remove before any add, or after the last sink was released, does nothing.
      if (m_aEventSinkHelpers == null) return;
      // The count is read once. The loop breaks right after RemoveAt, so the shifted indices are
      // never visited.
      int Count = m_aEventSinkHelpers.Count;
      for(int i = 0; i < Count; i++)
      {
        _ICSFEvents_SinkHelper wrapper = (_ICSFEvents_SinkHelper)m_aEventSinkHelpers[i];
        // Delegate Equals compares target and method, so the first wrapper holding an equal
        // delegate is removed. Adding the same handler twice makes two sinks and two cookies, and
        // each remove drops one. The null check skips wrappers that belong to the OnNotify event,
        // since both events share this list.
        if ((wrapper.m_OnSurveyDelegate != null) && (wrapper.m_OnSurveyDelegate.Equals(value)))
        {
          m_aEventSinkHelpers.RemoveAt(i);
          m_ConnectionPoint.Unadvise(wrapper.m_dwCookie);
          // Count still holds the size from before RemoveAt, so 1 means the list is now empty.
          // Only then is the connection point released and both fields set to null, so the next
          // add runs Init again. With two handlers subscribed, the first remove sees Count 2 and
          // keeps the connection, and the second sees Count 1 and releases it.
          if (Count == 1)
          {
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
          }
          break;
        }
      }
    }
  }
  }
  public event _ICSFEvents_OnNotifyEventHandler OnNotify
  {
  add
  {
    lock(this)
    {
      if (m_ConnectionPoint == null) Init();
      int dwCookie = 0;
      _ICSFEvents_SinkHelper wrapper = new _ICSFEvents_SinkHelper();
      m_ConnectionPoint.Advise(wrapper, out dwCookie);
      wrapper.m_dwCookie = dwCookie;
      wrapper.m_OnNotifyDelegate = value;
      m_aEventSinkHelpers.Add(wrapper);
    }
  }
  remove
  {
    lock(this)
    {
      if (m_aEventSinkHelpers == null) return;
      int Count = m_aEventSinkHelpers.Count;
      for(int i = 0; i < Count; i++)
      {
        _ICSFEvents_SinkHelper wrapper = (_ICSFEvents_SinkHelper)m_aEventSinkHelpers[i];
        if ((wrapper.m_OnNotifyDelegate != null) && (wrapper.m_OnNotifyDelegate.Equals(value)))
        {
          m_aEventSinkHelpers.RemoveAt(i);
          m_ConnectionPoint.Unadvise(wrapper.m_dwCookie);
          if (Count == 1)
          {
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
          }
          break;
        }
      }
    }
  }
  }

// Constructor
  public _ICSFEvents_EventProvider(System.Object ConnectionPointContainer)
  {
    // The constructor argument must implement IConnectionPointContainer or the cast throws here.
    // The false argument makes a short weak reference that does not track resurrection.
    m_wkConnectionPointContainer = new System.WeakReference(
(System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)ConnectionPointContainer, false);
  }

// Dispose
  public void Dispose()
  {
    Finalize();
    // Keeps the garbage collector from running the finalizer again after the explicit call.
    GC.SuppressFinalize(this);
  }
 }






   /// <summary>
   /// 
   ///  Event Wrapper class
   /// 
   /// </summary>
 [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
 [System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)]
 public sealed class ICSFEvents_SinkHelper : ICSFEvents
  {
    /// <summary>
    /// Same shape as the _ICSFEvents helper, with one delegate set per instance.
    /// </summary>
    public ICSFEvents_OnSurveyEventHandler m_OnSurveyDelegate;
    public ICSFEvents_OnNotifyEventHandler m_OnNotifyDelegate;
    public int m_dwCookie;


// Interface: ICSFEvents 
    public void OnSurvey()
    {
      if (m_OnSurveyDelegate != null) m_OnSurveyDelegate();
    }
    /// <summary>
    /// Unlike _ICSFEvents, the context here arrives typed as CSFCtx rather than as a plain object.
    /// </summary>
    public void OnNotify(CSFCtx context)
    {
      if (m_OnNotifyDelegate != null) m_OnNotifyDelegate(context);
    }

// Constructor
    internal ICSFEvents_SinkHelper()
    {
      m_dwCookie = 0;
      m_OnSurveyDelegate = null;
      m_OnNotifyDelegate = null;
    }
  }






   /// <summary>
   /// 
   ///  Event Wrapper class
   /// 
   /// </summary>
  internal sealed partial class ICSFEvents_EventProvider : ICSFEvents_Event, IDisposable
  {
    private System.WeakReference m_wkConnectionPointContainer;
    private System.Collections.ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// This is null before the first add and after the last remove, and add tests it to decide
    /// whether to run Init.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;


//  ICSFEvents Event Wrapper Methods for Event ICSFEvents
    private void Init()
    {
      IConnectionPoint tmpConnectionPoint = null;
      // This IID selects the connection point for ICSFEvents. It must differ from the _ICSFEvents
      // IID so the two providers attach to separate interfaces.
      Guid tmpIID = new Guid(0x3885100d, 0x4f7f, 0x4930, 0xa7, 0x33, 0x7f, 0xd4, 0xdd, 0xe3, 0x5b, 0xa5);
      ((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
      m_ConnectionPoint = tmpConnectionPoint;
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }
    public event ICSFEvents_OnSurveyEventHandler OnSurvey
    {
    add
    {
      // One lock guards the shared list and connection point for both events.
      lock(this)
      {
        if (m_ConnectionPoint == null) Init();
        int dwCookie = 0;
        ICSFEvents_SinkHelper wrapper = new ICSFEvents_SinkHelper();
        // The wrapper is added to the list only after Advise succeeds. A callback arriving before
        // the delegate is set is dropped.
        m_ConnectionPoint.Advise(wrapper, out dwCookie);
        wrapper.m_dwCookie = dwCookie;
        wrapper.m_OnSurveyDelegate = value;
        m_aEventSinkHelpers.Add(wrapper);
      }
    }
    remove
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null) return;
        int Count = m_aEventSinkHelpers.Count;
        for(int i = 0; i < Count; i++)
        {
          ICSFEvents_SinkHelper wrapper = (ICSFEvents_SinkHelper)m_aEventSinkHelpers[i];
          // This matches the first wrapper whose OnSurvey delegate equals the handler, and skips
          // wrappers created for OnNotify.
          if ((wrapper.m_OnSurveyDelegate != null) && (wrapper.m_OnSurveyDelegate.Equals(value)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(wrapper.m_dwCookie);
            // Count is the size before removal, so reaching 1 releases the connection point and
            // lets the next add rerun Init.
            if (Count == 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    }
    public event ICSFEvents_OnNotifyEventHandler OnNotify
    {
    add
    {
      lock(this)
      {
        if (m_ConnectionPoint == null) Init();
        int dwCookie = 0;
        ICSFEvents_SinkHelper wrapper = new ICSFEvents_SinkHelper();
        m_ConnectionPoint.Advise(wrapper, out dwCookie);
        wrapper.m_dwCookie = dwCookie;
        wrapper.m_OnNotifyDelegate = value;
        m_aEventSinkHelpers.Add(wrapper);
      }
    }
    remove
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null) return;
        int Count = m_aEventSinkHelpers.Count;
        for(int i = 0; i < Count; i++)
        {
          ICSFEvents_SinkHelper wrapper = (ICSFEvents_SinkHelper)m_aEventSinkHelpers[i];
          if ((wrapper.m_OnNotifyDelegate != null) && (wrapper.m_OnNotifyDelegate.Equals(value)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(wrapper.m_dwCookie);
            if (Count == 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    }

// Constructor
    public ICSFEvents_EventProvider(System.Object ConnectionPointContainer)
    {
      // The argument must implement IConnectionPointContainer, and it is held weakly so the source
      // can still be collected.
      m_wkConnectionPointContainer = new System.WeakReference(
  (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)ConnectionPointContainer, false);
    }

// Dispose
    public void Dispose()
    {
      Finalize();
      GC.SuppressFinalize(this);
    }
  }



   /// <summary>
   /// 
   ///   Class CSFClass
   /// 
   ///   CSF Class
   /// 
   /// </summary>
[System.Runtime.InteropServices.GuidAttribute("641E622A-AA3E-436A-A10B-F0479F28F7D2")]
[System.Runtime.InteropServices.ComSourceInterfacesAttribute("GARVIVEX._ICSFEvents\0GARVIVEX.ICSFEvents\0\0")]
[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
[System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
 [System.Runtime.InteropServices.ComImportAttribute()]
 public class CSFClass : ICSF,
   CSF,
   _ICSFEvents_Event,
   ICSFEvents_Event
{
    /// <summary>
    /// 
    ///  CSF.Join
    /// 
    ///  Joins a CSF ecosystem
    /// 
    /// Arguments:
    ///  applicationId: Required.  A string identifying this application.
    ///  raiseSurveyEvent: Optional.  Whether to raise the survey event.
    ///  debugMode: Optional.
    /// 
    /// See also:
    ///  Leave
    /// 
    /// </summary>
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CSFCtx Join([In, MarshalAs(UnmanagedType.BStr)] string applicationId, [In] bool raiseSurveyEvent = false, [In] bool debugMode = false);

    /// <summary>
    /// 
    ///  CSF.Join2
    /// 
    /// Arguments:
    ///  applicationId: Required.  A string identifying this application.
    ///  sharedSessionId: Required.  A string identifying the shared session ID.
    ///  raiseSurveyEvent: Optional.  Whether to raise the survey event.
    ///  debugMode: Optional.
    /// 
    /// See also:
    ///  Leave
    /// 
    /// </summary>
    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CSFCtx Join2([In, MarshalAs(UnmanagedType.BStr)] string applicationId, [In, MarshalAs(UnmanagedType.BStr)] string sharedSessionId, [In] bool raiseSurveyEvent = false, [In] bool debugMode = false);

    /// <summary>
    /// 
    ///  CSF.Join3
    /// 
    /// Arguments:
    ///  joinBy: Required.
    ///  applicationId: Required.  A string identifying this application.
    ///  listenPort: Required.
    ///  sharedSessionId: Required.  A string identifying the shared session ID.
    ///  raiseSurveyEvent: Optional.  Whether to raise the survey event.
    ///  debugMode: Optional.
    /// 
    /// See also:
    ///  Leave
    /// 
    /// </summary>
    [DispId(3)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CSFCtx Join3([In, MarshalAs(UnmanagedType.BStr)] string joinBy, [In, MarshalAs(UnmanagedType.BStr)] string applicationId, [In, MarshalAs(UnmanagedType.BStr)] string listenPort, [In, MarshalAs(UnmanagedType.BStr)] string sharedSessionId, [In] bool raiseSurveyEvent = false, [In] bool debugMode = false);

    /// <summary>
    /// 
    ///  CSF.Leave
    ///  Leaves the CSF ecosystem
    /// 
    /// </summary>
    [DispId(4)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Leave();

    /// <summary>
    /// 
    ///  CSF.SetUnsavedDataCondition
    ///  Indicates there is unsaved data
    /// 
    /// </summary>
    [DispId(5)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void SetUnsavedDataCondition([In, MarshalAs(UnmanagedType.BStr)] string unsavedDataReason);

    /// <summary>
    /// 
    ///  CSF.Set
    /// 
    ///  Sets all properties in a context object with the passed values.
    /// 
    /// Arguments:
    ///  ipCtx: Required.  The context to set.
    /// 
    /// Returns:
    ///  A context.
    /// 
    /// </summary>
    [DispId(6)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CSFCtx Set([In, MarshalAs(UnmanagedType.Interface)] CSFCtx ipCtx);

    /// <summary>
    /// 
    ///  CSF.Get
    /// 
    ///  Gets all properties into a context object.
    /// 
    /// Arguments:
    ///  ipCtxProps: Required.  The context to fill up.
    /// 
    /// Returns:
    ///  The context...
    /// 
    /// </summary>
    [DispId(7)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CSFCtx Get([In, MarshalAs(UnmanagedType.Interface)] CSFCtx ipCtxProps);
  }

   /// <summary>
   /// 
   ///   Class CSFCtxClass
   /// 
   ///   CSF Context Class
   /// 
   /// </summary>
[System.Runtime.InteropServices.GuidAttribute("12B4785A-93A6-4C95-B898-CA9EC93F7A79")]
[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
[System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
 [System.Runtime.InteropServices.ComImportAttribute()]
 public class CSFCtxClass : ICSFCtx,
   CSFCtx
{
    /// <summary>
    /// 
    ///  CSFCtx.Get
    /// 
    /// Returns the value of a CSFCtx property.
    /// 
    /// Arguments:
    ///  iPropName: Required.  e.g., "FileSpec"
    /// 
    /// Returns:
    ///  A string.
    /// 
    /// </summary>
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string Get([In, MarshalAs(UnmanagedType.BStr)] string iPropName);

    /// <summary>
    /// 
    ///  CSFCtx.Set
    ///  Set a CSFCtx property
    /// 
    /// Arguments:
    ///  iPropName: Required.  e.g., "FileSpec"
    ///  iPropVal: Optional.  The value to set.
    /// 
    /// </summary>
    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Set([In, MarshalAs(UnmanagedType.BStr)] string iPropName, [In, MarshalAs(UnmanagedType.BStr)] string iPropVal = "0");

    /// <summary>
    /// 
    ///  CSFCtx.Dump
    ///  Get CSFCtx hashtable dump as XML
    /// 
    /// Arguments:
    ///  iFilepath: Optional.  Path to a filespec where we can write a file
    ///   containing our dump as XML.  Eg, "C:\temp\context.xml"
    /// 
    /// Returns:
    ///  Nothing.
    /// 
    /// </summary>
    [DispId(3)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Dump([In, MarshalAs(UnmanagedType.BStr)] string iFilepath = "0");

    /// <summary>
    /// 
    ///  CSFCtx.Clear  
    /// 
    ///  Clear all CSFCtx properties
    /// 
    /// </summary>
    [DispId(5)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Clear();

    /// <summary>
    /// 
    ///   CSFCtx.GetPairs
    ///   Returns the key value pairs of the context as an array.
    /// 
    /// Arguments:
    ///  None.
    /// 
    /// </summary>
    [DispId(9)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object GetPairs();

    /// <summary>
    /// 
    ///  CSFCtx.SetPairs
    ///  Sets the hashtable contents from the passed array of key value pairs.
    /// 
    /// Arguments:
    ///  iKeyValPairs: Required.  Array of System.String pairs.
    /// 
    /// Returns:
    /// 
    ///  Nothing
    /// 
    /// </summary>
    [DispId(10)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void SetPairs([In, MarshalAs(UnmanagedType.Struct)] object iKeyValPairs);

    /// <summary>
    /// 
    ///  CSFCtx.GetKeys
    /// 
    /// Gets the keys from the CSFCtx object as an array of System.Strings.
    /// 
    /// Arguments:
    ///  None.
    /// 
    /// </summary>
    [DispId(11)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object GetKeys();

    /// <summary>
    /// 
    ///  CSFCtx.Merge
    /// 
    /// Arguments:
    ///  iCtx: Required.  Another context to merge in.  Values in
    ///   iCtx will overwrite the values in the original context.
    /// 
    ///  Returns:
    /// 
    ///   Nothing.
    /// 
    /// </summary>
    [DispId(12)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Merge([In, MarshalAs(UnmanagedType.Interface)] CSFCtx iCtx);

    /// <summary>
    /// 
    ///  CSFCtx.Compare
    /// 
    ///  Compares two CSFCtx objects.
    /// 
    /// Arguments:
    /// 
    ///  iCtx: Required.  The context to compare with.
    /// 
    /// Returns:
    /// 
    ///  The result of the comparison as an integer.
    /// 
    /// </summary>
    [DispId(13)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern int Compare([In, MarshalAs(UnmanagedType.Interface)] CSFCtx iCtx);
  }

   /// <summary>
   /// 
   ///   Class CSFTraceClass
   /// 
   ///   CSFTrace Class
   /// 
   /// </summary>
[System.Runtime.InteropServices.GuidAttribute("309BF687-093E-4945-8245-A864940DDFCA")]
[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
[System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
 [System.Runtime.InteropServices.ComImportAttribute()]
 public class CSFTraceClass : ICSFTrace,
   CSFTrace
{
    /// <summary>
    ///    CSFTrace.TraceError
    /// 
    ///  Arguments:
    ///   iMsg: arbitrary.
    /// 
    /// </summary>
    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void TraceError([In, MarshalAs(UnmanagedType.BStr)] string iMsg);

    /// <summary>
    /// 
    ///  CSFTrace.TraceWarning
    /// 
    /// Arguments:
    ///  iMsg: arbitrary
    /// 
    /// </summary>
    [DispId(3)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void TraceWarning([In, MarshalAs(UnmanagedType.BStr)] string iMsg);

    /// <summary>
    /// 
    ///  CSFTrace.TraceInfo
    /// 
    ///  Arguments:
    ///   iMsg: arbitrary
    /// 
    /// </summary>
    [DispId(4)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void TraceInfo([In, MarshalAs(UnmanagedType.BStr)] string iMsg);
  }

   /// <summary>
   /// 
   ///   Interface ICSF
   /// 
   /// </summary>
[System.Runtime.InteropServices.GuidAttribute("3885100B-4F7F-4930-A733-7FD4DDE35BA5")]
[System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
 [System.Runtime.InteropServices.ComImportAttribute()]
 public interface ICSF
 {
    /// <summary>
    /// In a dual interface, declaration order sets the vtable slots, and DispIds serve late-bound
    /// callers. Keep both in step with CSFClass and the registered type library.
    /// </summary>
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CSFCtx Join([In, MarshalAs(UnmanagedType.BStr)] string applicationId, [In] bool raiseSurveyEvent = false, [In] bool debugMode = false);

    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CSFCtx Join2([In, MarshalAs(UnmanagedType.BStr)] string applicationId, [In, MarshalAs(UnmanagedType.BStr)] string sharedSessionId, [In] bool raiseSurveyEvent = false, [In] bool debugMode = false);

    [DispId(3)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CSFCtx Join3([In, MarshalAs(UnmanagedType.BStr)] string joinBy, [In, MarshalAs(UnmanagedType.BStr)] string applicationId, [In, MarshalAs(UnmanagedType.BStr)] string listenPort, [In, MarshalAs(UnmanagedType.BStr)] string sharedSessionId, [In] bool raiseSurveyEvent = false, [In] bool debugMode = false);

    [DispId(4)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Leave();

    [DispId(5)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetUnsavedDataCondition([In, MarshalAs(UnmanagedType.BStr)] string unsavedDataReason);

    /// <summary>
    /// Set takes a context and also returns one. The caller should use the returned reference
    /// rather than assume the argument was changed in place.
    /// </summary>
    [DispId(6)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CSFCtx Set([In, MarshalAs(UnmanagedType.Interface)] CSFCtx ipCtx);

    [DispId(7)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CSFCtx Get([In, MarshalAs(UnmanagedType.Interface)] CSFCtx ipCtxProps);
}

   /// <summary>
   /// 
   ///   Interface ICSFCtx
   /// 
   /// </summary>
[System.Runtime.InteropServices.GuidAttribute("6FC0ED47-70DA-4D45-A422-BF0B963B92F4")]
[System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
 [System.Runtime.InteropServices.ComImportAttribute()]
 public interface ICSFCtx
 {
    /// <summary>
    /// The DispIds here skip 4 and 6 through 8. Late-bound callers use these numbers, so do not
    /// close the gaps.
    /// </summary>
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string Get([In, MarshalAs(UnmanagedType.BStr)] string iPropName);

    /// <summary>
    /// When iPropVal is omitted, the string "0" is sent, not null.
    /// </summary>
    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Set([In, MarshalAs(UnmanagedType.BStr)] string iPropName, [In, MarshalAs(UnmanagedType.BStr)] string iPropVal = "0");

    /// <summary>
    /// When iFilepath is omitted, the string "0" is passed as the path.
    /// </summary>
    [DispId(3)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Dump([In, MarshalAs(UnmanagedType.BStr)] string iFilepath = "0");

    [DispId(5)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Clear();

    /// <summary>
    /// The result is marshalled as a VARIANT, so callers receive an object and must cast it to the
    /// array type they expect.
    /// </summary>
    [DispId(9)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetPairs();

    /// <summary>
    /// The pairs are passed as a VARIANT, so the argument must be something COM can marshal that
    /// way, such as an array of strings.
    /// </summary>
    [DispId(10)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetPairs([In, MarshalAs(UnmanagedType.Struct)] object iKeyValPairs);

    /// <summary>
    /// Also returned as a VARIANT holding an array, which the caller casts.
    /// </summary>
    [DispId(11)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetKeys();

    /// <summary>
    /// Values in iCtx overwrite matching keys in this context.
    /// </summary>
    [DispId(12)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Merge([In, MarshalAs(UnmanagedType.Interface)] CSFCtx iCtx);

    /// <summary>
    /// The meaning of the returned integer is defined by the COM server.
    /// </summary>
    [DispId(13)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int Compare([In, MarshalAs(UnmanagedType.Interface)] CSFCtx iCtx);
}
}
