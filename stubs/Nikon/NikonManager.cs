// Stand-in for the Nikon camera wrapper API (namespace Nikon), simulating a camera.
// Written from its callers (NikonCamState and FotoCaptureWindow in 001_AutoCalib): the manager
// that finds the camera and hands the events to the thread that created it.

using System;
using System.Collections.Generic;
using System.Threading;

namespace Nikon
{
    public delegate void DeviceAddedDelegate(NikonManager sender, NikonDevice device);

    public delegate void DeviceRemovedDelegate(NikonManager sender, NikonDevice device);

    /// <summary>
    /// Finds the one simulated camera. All events of the manager and its device are posted to
    /// the SynchronizationContext of the thread that created the manager (the UI thread, when it
    /// runs a message loop), so handlers run there when that thread pumps messages.
    /// </summary>
    public class NikonManager
    {
        private readonly SynchronizationContext context;
        private readonly NikonDevice device;
        private readonly Queue<Action> pending = new Queue<Action>();
        private volatile bool shutDown;

        /// <summary>
        /// md3File names the camera module of the real wrapper; the simulated camera needs none
        /// and ignores it. DeviceAdded follows once the creating thread pumps messages.
        /// </summary>
        public NikonManager(string md3File)
        {
            context = SynchronizationContext.Current ?? new SynchronizationContext();
            device = new NikonDevice(this);
            Post(() =>
            {
                DeviceAddedDelegate handler = DeviceAdded;
                if (handler != null)
                    handler(this, device);
            });
        }

        public event DeviceAddedDelegate DeviceAdded;

#pragma warning disable 67 // never raised: the simulated camera stays connected
        public event DeviceRemovedDelegate DeviceRemoved;
#pragma warning restore 67

        /// <summary>
        /// Ends the session: events not yet delivered are dropped and no more follow.
        /// </summary>
        public void Shutdown()
        {
            shutDown = true;
        }

        /// <summary>
        /// Delivers the actions in the order they were posted. (Mono's WinForms context may run
        /// two posts out of order when a handler pumps messages, so each post runs the oldest
        /// pending action rather than its own.)
        /// </summary>
        internal void Post(Action action)
        {
            if (shutDown)
                return;
            lock (pending)
                pending.Enqueue(action);
            context.Post(state =>
            {
                Action next;
                lock (pending)
                    next = pending.Dequeue();
                if (!shutDown)
                    next();
            }, null);
        }
    }
}
