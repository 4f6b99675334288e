using System.Runtime.InteropServices;

namespace GARVIVEX
{
    internal sealed partial class ICSFEvents_EventProvider
    {
        /// <summary>
        /// Unadvises every sink still connected and releases the connection point (called by Dispose).
        /// </summary>
        public void Finalize()
        {
            lock (this)
            {
                // Returns early once released, so a repeated call does nothing.
                if (m_ConnectionPoint == null)
                {
                    return;
                }
                foreach (ICSFEvents_SinkHelper wrapper in m_aEventSinkHelpers)
                {
                    // Every cookie is unadvised before the connection point is released, since
                    // afterwards it can no longer be reached.
                    m_ConnectionPoint.Unadvise(wrapper.m_dwCookie);
                }
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
