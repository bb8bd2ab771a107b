/*
 * Tests CCCCom against MemoryRuntime, the example's in-memory runtime. Each test uses Connect to
 * get a connected CCCCom, drives it through IC4User or CCCCom, and checks both the results and the
 * call strings that the runtime records in Calls. Connection-point tests check that points are
 * shared per type, event and path. They also check that a point subscribes to the runtime once and
 * unsubscribes on its last handler or last Destroy, and that one throwing handler does not keep
 * later handlers from running. The last test uses reflection to pass null to each string parameter
 * of IC4User.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using C4;
using C4Example;
using PRIRETIA.ACE.CLI.Foundation;
using Xunit;

namespace AutoCalib.Tests
{
    /// <summary>
    /// The jobs of CCCCom, run through CCCCom against the example's in-memory runtime (MemoryRuntime):
    /// the runtime's reference and connected flag, values and commands, GetFullData, connection points and null
    /// arguments.
    /// </summary>
    public class C4Tests
    {
        /// <summary>
        /// Expected ErrorCode of the COMException thrown when a string argument is null; the
        /// message carries the parameter name.
        /// </summary>
        const int InvalidArg = -2147220729; // 0x80040307
        /// <summary>
        /// Expected ErrorCode for any use of a connection point after its last reference is
        /// destroyed.
        /// </summary>
        const int Destroyed = -2147220728;  // 0x80040308

        // The runtime's part: a new CCCCom with the runtime's reference, connected.
        static CCCCom Connect(out MemoryRuntime runtime)
        {
            // The reference is handed in before Connected is set; the first test shows the client
            // reports not connected until Connected is true.
            runtime = new MemoryRuntime();
            var com = new CCCCom();
            com.SetCCCReference(runtime);
            com.Connected = true;
            return com;
        }

        [Fact]
        public void RuntimeHandsInItsReferenceAndSetsConnected()
        {
            ICCCComRuntime host = new CCCCom();
            // A null runtime is refused with a plain Exception whose message is "iRuntime", not a
            // COMException.
            Assert.Equal("iRuntime", Assert.Throws<Exception>(() => host.SetCCCReference(null)).Message);
            Assert.True(host.SetCCCReference(new MemoryRuntime()));
            Assert.False(((IC4User)host).IsConnected());
            host.Connected = true;
            Assert.True(((IC4User)host).IsConnected());
        }

        [Fact]
        public void ValuesAndCommandsReachTheRuntime()
        {
            MemoryRuntime runtime;
            IC4User client = Connect(out runtime);
            Func<string[]> current = () => new[] { client.GetCurrent("Wall", "Power", "State"),
                client.GetCurrent("Wall", "Projector1", "Lamp", "Mode"), client.GetCurrent("Wall", "Projector1", "Lens", "Focus", "Position") };
            Func<string[]> requested = () => new[] { client.GetRequested("Wall", "Power", "State"),
                client.GetRequested("Wall", "Projector1", "Lamp", "Mode"), client.GetRequested("Wall", "Projector1", "Lens", "Focus", "Position") };
            // Castes come back in the runtime's order, Wall before Camera.
            Assert.Equal(new[] { "Wall", "Camera" }, client.GetConfig());

            // SetValue takes a dotted path and an XML fragment; GetValue returns XML whose
            // requested attribute holds the staged value.
            Assert.Equal("Success", client.SetValue("Camera.Exposure.Time", "<SPROPERTY requested=\"1/125\"/>"));
            Assert.Equal("1/125", XElement.Parse(client.GetValue("Camera.Exposure.Time")).Attribute("requested").Value);
            client.SetRequested("Wall", "Power", "State", "On");
            client.SetRequested("Wall", "Projector1", "Lamp", "Mode", "Eco");
            client.SetRequested("Wall", "Projector1", "Lens", "Focus", "Position", "12");
            // Staged values show in requested but not in current until Apply; for example, Power
            // State reads requested On while current is still Off.
            Assert.Equal(new[] { "On", "Eco", "12" }, requested());
            Assert.Equal(new[] { "Off", "Normal", "10" }, current());
            client.Apply();
            Assert.Equal(new[] { "On", "Eco", "12" }, current());
            client.SetRequested("Wall", "Power", "State", "Off");
            // Cancel drops the staged Off, so requested falls back to the applied On, Eco and 12.
            client.Cancel();
            Assert.Equal(new[] { "On", "Eco", "12" }, requested());
            // Factory writes each property's default into current.
            client.Factory();
            Assert.Equal(new[] { client.GetDefault("Wall", "Power", "State"), client.GetDefault("Wall", "Projector1", "Lamp", "Mode"),
                client.GetDefault("Wall", "Projector1", "Lens", "Focus", "Position") }, current());

            // Clearing Calls leaves only the next three commands in it; the apply type is recorded
            // by name, as Apply(Normal).
            runtime.Calls.Clear();
            client.Apply(C4ApplyType.Normal);
            client.Revert();
            client.Refresh();
            Assert.Equal(new[] { "Apply(Normal)", "Revert()", "Refresh()" }, runtime.Calls);
        }

        [Fact]
        public void GetFullDataIsTheXmlOfAllCastes()
        {
            MemoryRuntime runtime;
            IC4User client = Connect(out runtime);
            client.SetRequested("Camera", "Exposure", "Time", "1/125");

            // The root element is named ccaa and holds one SCASTE per caste, in the order of
            // GetConfig.
            XElement root = XDocument.Parse(client.GetFullData()).Root;
            Assert.Equal("ccaa", root.Name.LocalName);
            Assert.Equal(new[] { "Wall", "Camera" }, root.Elements("SCASTE").Select(e => e.Attribute("name").Value));
            // The first property of Wall's first adapter and aspect is Lens Focus Position, whose
            // applied value is 10.
            XElement focus = root.Element("SCASTE").Element("SADAPTER").Element("SASPECT").Element("SPROPERTY");
            Assert.Equal("Position", focus.Attribute("name").Value);
            Assert.Equal("10", focus.Attribute("current").Value);
            // Camera's Exposure Time sits directly under its SCASTE. After staging 1/125, only
            // requested changes; current and default stay 1/60.
            XElement exposure = root.Elements("SCASTE").Last().Element("SPROPERTY");
            Assert.Equal(new[] { "1/60", "1/125", "1/60" },
                new[] { "current", "requested", "default" }.Select(a => exposure.Attribute(a).Value));
        }

        static readonly string[] Names = { "Wall", "Projector1", "Lens" };

        /// <summary>
        /// Level 1 asks for the caste, level 2 for the adapter and any other level for the aspect,
        /// walking down the Names path.
        /// </summary>
        static IC4ConnectionPoint Point(IC4User client, C4ConnectionPointType type, C4ValueEventType eventType, int level)
        {
            if (level == 1)
                return client.GetConnectionPoint(type, eventType, "Wall");
            if (level == 2)
                return client.GetConnectionPoint(type, eventType, "Wall", "Projector1");
            return client.GetConnectionPoint(type, eventType, "Wall", "Projector1", "Lens");
        }

        [Theory]
        [InlineData(C4ValueEventType.EVENT_VALUE_UPDATED, 1, "ValueUpdatedEvent", "EVENT_LEVEL_CAST:Wall")]
        [InlineData(C4ValueEventType.EVENT_VALUE_UPDATED, 2, "ValueUpdatedEvent", "EVENT_LEVEL_ADAPTER:Projector1")]
        [InlineData(C4ValueEventType.EVENT_VALUE_UPDATED, 3, "ValueUpdatedEvent", "EVENT_LEVEL_ASPECT:Lens")]
        [InlineData(C4ValueEventType.EVENT_END_USER_CHANGED, 1, "ValueChangesEvent", "EVENT_LEVEL_CAST:Wall")]
        [InlineData(C4ValueEventType.EVENT_END_USER_CHANGED, 2, "ValueChangesEvent", "EVENT_LEVEL_ADAPTER:Projector1")]
        [InlineData(C4ValueEventType.EVENT_END_USER_CHANGED, 3, "ValueChangesEvent", "EVENT_LEVEL_ASPECT:Lens")]
        public void ValuePointIsSharedSubscribesOnceAndReachesEveryHandler(C4ValueEventType eventType, int level, string runtimeEvent, string data)
        {
            MemoryRuntime runtime;
            IC4User client = Connect(out runtime);
            IC4ConnectionPoint p1 = Point(client, C4ConnectionPointType.Dual, eventType, level);
            IC4ConnectionPoint p2 = Point(client, C4ConnectionPointType.Dual, eventType, level);
            // A second request with the same type, event and path returns the same point; a
            // Dispatch request gets a different one.
            Assert.Same(p1, p2);
            Assert.NotSame(p1, Point(client, C4ConnectionPointType.Dispatch, eventType, level));
            // The runtime's subscription key is the path joined by dots; level 2 gives
            // Wall.Projector1.
            string key = string.Join(".", Names.Take(level));

            var got = new List<string>();
            RuntimeEventDelegate a = s => got.Add("A " + s);
            RuntimeEventDelegate throws = s => { throw new InvalidOperationException("handler fails"); };
            RuntimeEventDelegate c = s => got.Add("C " + s);
            runtime.Calls.Clear();
            p1.HandleEvent += a;
            p1.HandleEvent += throws;
            p2.HandleEvent += c;
            // Three handlers added through both references of the shared point lead to exactly one
            // subscribe call to the runtime.
            Assert.Equal(new[] { "SubscribeTo" + runtimeEvent + "(" + key + ")" }, runtime.Calls);

            // The runtime raises value changes when a value is staged and value updated when it is applied.
            if (level == 1)
                client.SetRequested("Wall", "Power", "State", "On");
            else if (level == 2)
                client.SetRequested("Wall", "Projector1", "Lamp", "Mode", "Eco");
            else
                client.SetRequested("Wall", "Projector1", "Lens", "Focus", "Position", "12");
            // Apply raises the update event, and SetRequested the change event, at each level of
            // the path.
            client.Apply();
            // The throwing handler sits between A and C, yet C still receives the event; data
            // names the level and the name at that level.
            Assert.Equal(new[] { "A " + data, "C " + data }, got);

            runtime.Calls.Clear();
            p1.HandleEvent -= a;
            p1.HandleEvent -= throws;
            // While C is still attached, removing p1's handlers sends nothing to the runtime.
            Assert.Empty(runtime.Calls);
            p2.HandleEvent -= c;
            // Removing the last handler unsubscribes with the same key that was subscribed.
            Assert.Equal(new[] { "UnSubscribeFrom" + runtimeEvent + "(" + key + ")" }, runtime.Calls);
        }

        [Fact]
        public void RuntimeEventsReachTheirHandlersUntilDestroyed()
        {
            MemoryRuntime runtime;
            CCCCom com = Connect(out runtime);
            var got = new List<string>();
            var points = new List<IC4ConnectionPoint>();
            // Each runtime event type gets its own Dispatch point, with a throwing handler first
            // and a recording handler second.
            foreach (C4RuntimeEventType type in Enum.GetValues(typeof(C4RuntimeEventType)))
            {
                IC4ConnectionPoint p = com.GetConnectionPoint(C4ConnectionPointType.Dispatch, type);
                p.HandleEvent += s => { throw new InvalidOperationException("handler fails"); };
                p.HandleEvent += s => got.Add(type + " " + s);
                points.Add(p);
            }

            com.FireLanguageChanged("de-DE");
            com.FireRuntimeChanged("Profile A");
            com.FireRuntimeUpdated("Profile B");
            // Each Fire call reaches only its own type's point, in firing order, past the throwing
            // handler.
            Assert.Equal(new[] { "EVENT_LANGUAGE_CHANGED de-DE", "EVENT_RUNTIME_CHANGED Profile A", "EVENT_RUNTIME_UPDATED Profile B" }, got);

            points.ForEach(p => p.Destroy());
            com.FireLanguageChanged("en-US");
            com.FireRuntimeChanged("Profile C");
            com.FireRuntimeUpdated("Profile D");
            // After Destroy, firing again adds nothing, so the count stays at the three entries
            // from before.
            Assert.Equal(3, got.Count);
        }

        [Fact]
        public void PointRefusesHandlersAfterTheLastDestroy()
        {
            MemoryRuntime runtime;
            IC4User client = Connect(out runtime);
            IC4ConnectionPoint p = client.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.EVENT_VALUE_UPDATED, "Wall");
            // The second request takes a second reference to the same point, so one Destroy leaves
            // it alive.
            client.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.EVENT_VALUE_UPDATED, "Wall");
            RuntimeEventDelegate h = s => { };
            p.HandleEvent += h;
            p.Destroy();
            p.HandleEvent += h; // one reference is left: the point still takes handlers

            runtime.Calls.Clear();
            p.Destroy();
            // The last Destroy unsubscribes the point from the runtime.
            Assert.Equal(new[] { "UnSubscribeFromValueUpdatedEvent(Wall)" }, runtime.Calls);
            // After the last Destroy, adding, removing and destroying all throw COMException with
            // Destroyed.
            Assert.Equal(Destroyed, Assert.Throws<COMException>(() => p.HandleEvent += h).ErrorCode);
            Assert.Equal(Destroyed, Assert.Throws<COMException>(() => p.HandleEvent -= h).ErrorCode);
            Assert.Equal(Destroyed, Assert.Throws<COMException>(() => p.Destroy()).ErrorCode);
            // A new request after the last Destroy builds a fresh point instead of returning the
            // destroyed one.
            Assert.NotSame(p, client.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.EVENT_VALUE_UPDATED, "Wall"));
        }

        // Every string argument of every IC4User call, set to null in turn (the others valid), is refused before
        // anything reaches the runtime, with COMException CCAA_E_INVALIDARG naming the argument.
        [Fact]
        public void NullArgumentIsRefusedWithInvalidArg()
        {
            MemoryRuntime runtime;
            CCCCom com = Connect(out runtime);
            int refused = 0;
            // The interface map gives CCCCom's implementations, so each IC4User method is invoked
            // on the concrete object.
            foreach (MethodInfo m in typeof(CCCCom).GetInterfaceMap(typeof(IC4User)).TargetMethods)
            {
                ParameterInfo[] ps = m.GetParameters();
                for (int i = 0; i < ps.Length; i++)
                {
                    if (ps[i].ParameterType != typeof(string))
                        continue;
                    // Other string parameters get "x". Non-string parameters get Activator's
                    // default instance, such as an enum's zero value, so only the string at index
                    // i is null.
                    object[] args = ps.Select(p => p.ParameterType == typeof(string) ? "x" : Activator.CreateInstance(p.ParameterType)).ToArray();
                    args[i] = null;
                    // Invoke wraps the thrown exception in TargetInvocationException. If nothing
                    // is thrown, ce stays null and the assert fails, naming the method and
                    // parameter.
                    var ex = Record.Exception(() => m.Invoke(com, args)) as TargetInvocationException;
                    var ce = ex == null ? null : ex.InnerException as COMException;
                    Assert.True(ce != null && ce.ErrorCode == InvalidArg && ce.Message == ps[i].Name, m.Name + ": " + ps[i].Name);
                    refused++;
                }
            }
            // This pins the total number of string parameters across IC4User, so adding or
            // removing one changes the expected count.
            Assert.Equal(60, refused);
            // Because Calls stays empty, every null was refused before any call reached the
            // runtime.
            Assert.Empty(runtime.Calls);
        }
    }
}
