// Stand-in for Unity's GL: IssuePluginEvent calls a native plugin's render-event function on the
// calling thread (Unity calls it on the render thread), with the event id.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class GL
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void RenderEventFunc(int eventId);

        public static void IssuePluginEvent(IntPtr callback, int eventID)
        {
            if (callback == IntPtr.Zero)
            {
                Debug.LogError("IssuePluginEvent: the callback is null");
                return;
            }
            var func = Marshal.GetDelegateForFunctionPointer<RenderEventFunc>(callback);
            func(eventID);
        }
    }
}
