// Example: plays the PRIRETIA ACE runtime's part for CCCCom (an in-memory ICOM, the connected flag, runtime events)
// and calls CCCCom through IC4User as a client would, printing what happens for each of its jobs.

using System;
using System.Runtime.InteropServices;
using C4;
using PRIRETIA.ACE.CLI.Foundation;

namespace C4Example
{
    public static class Program
    {
        public static void Main()
        {
            MemoryRuntime runtime = new MemoryRuntime();
            CCCCom com = new CCCCom();
            // The same object is used through two interfaces: host plays the runtime's side and
            // client plays a user's side.
            ICCCComRuntime host = com;
            IC4User client = com;

            Console.WriteLine("1. Runtime reference and connected flag");
            // Try prints the exception type instead of ending the run, so each case of invalid
            // input can be shown one after another.
            Try("SetCCCReference(null)", () => host.SetCCCReference(null));
            // IsConnected is read before Connected is set, so the two lines show the reference and
            // the connected flag separately.
            Console.WriteLine("   SetCCCReference(runtime) -> " + host.SetCCCReference(runtime) + ", IsConnected -> " + client.IsConnected());
            host.Connected = true;
            Console.WriteLine("   Connected = true, IsConnected -> " + client.IsConnected());

            Console.WriteLine("2. Values and commands");
            Console.WriteLine("   GetConfig -> " + string.Join(", ", client.GetConfig()));
            Console.WriteLine("   GetValue -> " + client.GetValue("Wall.Projector1.Lens.Focus.Position"));
            // The element carries only the requested attribute, which is all that
            // MemoryRuntime.SetValue reads.
            Console.WriteLine("   SetValue -> " + client.SetValue("Wall.Projector1.Lens.Focus.Position", "<SPROPERTY requested=\"12\"/>"));
            // These lambdas read the values again on each call, covering a caste, an adapter and
            // an aspect, so each printout shows the state at that moment.
            Func<string> current = () => client.GetCurrent("Wall", "Power", "State") + ", " + client.GetCurrent("Wall", "Projector1", "Lamp", "Mode")
                + ", " + client.GetCurrent("Wall", "Projector1", "Lens", "Focus", "Position");
            Func<string> requested = () => client.GetRequested("Wall", "Power", "State") + ", " + client.GetRequested("Wall", "Projector1", "Lamp", "Mode")
                + ", " + client.GetRequested("Wall", "Projector1", "Lens", "Focus", "Position");
            Func<string> defaults = () => client.GetDefault("Wall", "Power", "State") + ", " + client.GetDefault("Wall", "Projector1", "Lamp", "Mode")
                + ", " + client.GetDefault("Wall", "Projector1", "Lens", "Focus", "Position");
            client.SetRequested("Wall", "Power", "State", "On");
            client.SetRequested("Wall", "Projector1", "Lamp", "Mode", "Eco");
            // Both values are staged but not yet applied, so requested and current differ here.
            Console.WriteLine("   caste, adapter, aspect requested: " + requested() + "; current: " + current());
            client.Apply();
            Console.WriteLine("   Apply, current: " + current());
            client.SetRequested("Wall", "Projector1", "Lens", "Focus", "Position", "20");
            // Cancel sets requested back to current at every level, so the staged 20 no longer
            // appears.
            client.Cancel();
            Console.WriteLine("   SetRequested 20 on the aspect, Cancel, requested: " + requested());
            client.Factory();
            Console.WriteLine("   Factory, current: " + current() + "; default: " + defaults());
            // Calls is cleared so that the printout below lists only what these three client calls
            // passed to the runtime.
            runtime.Calls.Clear();
            client.Apply(C4ApplyType.Normal);
            client.Revert();
            client.Refresh();
            Console.WriteLine("   the runtime received: " + string.Join(", ", runtime.Calls));

            Console.WriteLine("3. GetFullData");
            // This leaves a staged Camera value that differs from the current one before the dump
            // is printed.
            client.SetRequested("Camera", "Exposure", "Time", "1/125");
            Console.WriteLine("   " + client.GetFullData());

            Console.WriteLine("4. Connection points");
            IC4ConnectionPoint p1 = client.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.EVENT_VALUE_UPDATED, "Wall", "Projector1");
            // The same arguments are passed twice; ReferenceEquals shows whether one shared point
            // is handed back.
            IC4ConnectionPoint p2 = client.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.EVENT_VALUE_UPDATED, "Wall", "Projector1");
            Console.WriteLine("   same key, same point: " + ReferenceEquals(p1, p2));
            // Calls is cleared so that the next printout lists only the subscriptions caused by
            // adding the three handlers.
            runtime.Calls.Clear();
            RuntimeEventDelegate a = s => Console.WriteLine("   handler A got " + s);
            // Handler b throws so the output shows how a failing handler affects A and C when
            // Apply raises the event.
            RuntimeEventDelegate b = s => { throw new InvalidOperationException("handler B fails"); };
            RuntimeEventDelegate c = s => Console.WriteLine("   handler C got " + s);
            p1.HandleEvent += a;
            p1.HandleEvent += b;
            p2.HandleEvent += c;
            Console.WriteLine("   three handlers added, the runtime received: " + string.Join(", ", runtime.Calls));
            // Commit raises value updated for Wall.Projector1 only if Eco differs from the lamp
            // mode that Factory left as current.
            client.SetRequested("Wall", "Projector1", "Lamp", "Mode", "Eco");
            client.Apply();
            // Calls is cleared again, so the printout lists only what removing the handlers
            // caused.
            runtime.Calls.Clear();
            p1.HandleEvent -= a;
            p1.HandleEvent -= b;
            p2.HandleEvent -= c;
            Console.WriteLine("   three handlers removed, the runtime received: " + string.Join(", ", runtime.Calls));
            // Runtime event points are requested by event type alone, with no caste.
            IC4ConnectionPoint language = client.GetConnectionPoint(C4ConnectionPointType.Dispatch, C4RuntimeEventType.EVENT_LANGUAGE_CHANGED);
            IC4ConnectionPoint changed = client.GetConnectionPoint(C4ConnectionPointType.Dispatch, C4RuntimeEventType.EVENT_RUNTIME_CHANGED);
            IC4ConnectionPoint updated = client.GetConnectionPoint(C4ConnectionPointType.Dispatch, C4RuntimeEventType.EVENT_RUNTIME_UPDATED);
            language.HandleEvent += s => Console.WriteLine("   language changed: " + s);
            changed.HandleEvent += s => Console.WriteLine("   runtime changed: " + s);
            updated.HandleEvent += s => Console.WriteLine("   runtime updated: " + s);
            // These events come from the host side directly and not through the ICOM; each one
            // reaches the handler of its own point.
            host.FireLanguageChanged("de-DE");
            host.FireRuntimeChanged("Profile A");
            host.FireRuntimeUpdated("Profile A");
            p1.Destroy();
            Console.WriteLine("   one Destroy of two, p1 still takes a handler");
            p1.HandleEvent += a;
            p1.HandleEvent -= a;
            // The add after the second Destroy runs inside Try, because it may throw.
            p2.Destroy();
            Try("after the last Destroy, HandleEvent +=", () => p1.HandleEvent += a);

            Console.WriteLine("5. Null arguments");
            // Nulls are passed through the client, so the output shows whether CCCCom rejects them
            // before MemoryRuntime receives them.
            Try("GetValue(null)", () => client.GetValue(null));
            Try("SetRequested(Wall, Projector1, null, ...)", () => client.SetRequested("Wall", "Projector1", null, "Focus", "Position", "1"));
            Try("GetConnectionPoint(Dual, EVENT_VALUE_UPDATED, Wall, null)", () => client.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.EVENT_VALUE_UPDATED, "Wall", null));
        }

        /// <summary>
        /// COMException derives from Exception, so it has to be caught first. ErrorCode is printed
        /// as eight hex digits; for example, -1 prints as FFFFFFFF.
        /// </summary>
        private static void Try(string call, Action action)
        {
            try
            {
                action();
                Console.WriteLine("   " + call + " -> no exception");
            }
            catch (COMException ex)
            {
                Console.WriteLine("   " + call + " -> COMException 0x" + ex.ErrorCode.ToString("X8") + " '" + ex.Message + "'");
            }
            catch (Exception ex)
            {
                Console.WriteLine("   " + call + " -> " + ex.GetType().Name + " '" + ex.Message + "'");
            }
        }
    }
}
