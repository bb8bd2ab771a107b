// The runtime's part, as the example plays it: an ICOM that holds a few castes and their values in memory, records
// each call it receives in Calls, and raises value events to the handlers subscribed through it.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.CLI.Foundation.Private;

namespace C4Example
{
    /// <summary>
    /// All state is the tree in Castes_ and the two handler maps; every lookup walks the tree
    /// through Each and matches dotted keys exactly. CasteList and the private helpers add nothing
    /// to Calls; each ICOM method adds its own entry before it does its work, so a failing lookup
    /// is still recorded.
    /// </summary>
    public class MemoryRuntime : ICOM, INamed
    {
        /// <summary> Every call received, e.g. "Apply()" or "SubscribeToValueUpdatedEvent(Wall.Projector1)". </summary>
        public readonly List<string> Calls = new List<string>();

        /// <summary>
        /// The constructor fills this list; later calls change property values only and never add
        /// or remove castes, adapters or aspects.
        /// </summary>
        private readonly List<SCaste> Castes_ = new List<SCaste>();
        /// <summary>
        /// Maps a key such as "Wall.Projector1" to the combined value-updated handlers for that
        /// key; Commit raises them.
        /// </summary>
        private readonly Dictionary<string, NotifyCCAA> Updated_ = new Dictionary<string, NotifyCCAA>();
        /// <summary>
        /// The value-changes handlers, keyed the same way; Stage raises them.
        /// </summary>
        private readonly Dictionary<string, NotifyCCAA> Changes_ = new Dictionary<string, NotifyCCAA>();

        /// <summary> Caste Wall (power, adapter Projector1 with lamp mode and aspect Lens with focus), caste Camera. </summary>
        public MemoryRuntime()
        {
            // Through Each, this tree yields the keys Wall, Wall.Projector1, Wall.Projector1.Lens
            // and Camera, in that order; every value id and subscription key has to use one of
            // these.
            SCaste wall = new SCaste("Wall");
            wall.Properties.Add(new SProperty("Power", "State", "Off"));
            SAdapter projector = new SAdapter("Projector1");
            projector.Properties.Add(new SProperty("Lamp", "Mode", "Normal"));
            SAspect lens = new SAspect("Lens");
            lens.Properties.Add(new SProperty("Focus", "Position", "10"));
            projector.Aspects.Add(lens);
            wall.Adapters.Add(projector);
            SCaste camera = new SCaste("Camera");
            camera.Properties.Add(new SProperty("Exposure", "Time", "1/60"));
            Castes_.Add(wall);
            Castes_.Add(camera);
        }

        public XCasteList CasteList
        {
            // A new XCasteList is built from the current tree on every read.
            get { return new XCasteList(Castes_.Select(c => new XCasteBase(new HCaste(c)))); }
        }

        public string[] GetConfig()
        {
            // Only the caste names are returned, "Wall" and "Camera", not the adapters or aspects.
            Calls.Add("GetConfig()");
            return Castes_.Select(c => c.InstanceName).ToArray();
        }

        /// <summary> sValueID is CASTE[.ADAPTER[.ASPECT]].FEATURE.PROPERTY; the answer is that property's SPROPERTY element. </summary>
        public string GetValue(string sValueID)
        {
            // The id is split by ById: "Wall.Projector1.Lens.Focus.Position" gives key
            // Wall.Projector1.Lens, feature Focus, property Position; a null id fails at id.Split
            // with NullReferenceException.
            Calls.Add("GetValue(" + sValueID + ")");
            SProperty p = ById(sValueID);
            // DisableFormatting makes the element a single line of text with the five attributes
            // in this order.
            return new XElement("SPROPERTY", new XAttribute("feature", p.Feature), new XAttribute("name", p.Name),
                new XAttribute("current", p.Current), new XAttribute("requested", p.Requested),
                new XAttribute("default", p.Default)).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary> sValue is an SPROPERTY element; its requested value is staged. </summary>
        public string SetValue(string sValueID, string sValue)
        {
            Calls.Add("SetValue(" + sValueID + ")");
            // Only the requested attribute is read; if it is missing, .Value is called on null.
            // Unlike SetRequested, this raises no value-changes event, and the value becomes
            // current only at the next Apply.
            ById(sValueID).Requested = XElement.Parse(sValue).Attribute("requested").Value;
            return "Success";
        }

        /// <summary>
        /// The three depths differ only in which parts Key receives as null; a call is recorded
        /// with its full path, for example "GetCurrent(Wall.Projector1.Lamp.Mode)".
        /// </summary>
        public string GetCurrent(string c, string f, string p) { return Get("GetCurrent", c, null, null, f, p).Current; }
        public string GetCurrent(string c, string ad, string f, string p) { return Get("GetCurrent", c, ad, null, f, p).Current; }
        public string GetCurrent(string c, string ad, string asp, string f, string p) { return Get("GetCurrent", c, ad, asp, f, p).Current; }
        public string GetRequested(string c, string f, string p) { return Get("GetRequested", c, null, null, f, p).Requested; }
        public string GetRequested(string c, string ad, string f, string p) { return Get("GetRequested", c, ad, null, f, p).Requested; }
        public string GetRequested(string c, string ad, string asp, string f, string p) { return Get("GetRequested", c, ad, asp, f, p).Requested; }
        public string GetDefault(string c, string f, string p) { return Get("GetDefault", c, null, null, f, p).Default; }
        public string GetDefault(string c, string ad, string f, string p) { return Get("GetDefault", c, ad, null, f, p).Default; }
        public string GetDefault(string c, string ad, string asp, string f, string p) { return Get("GetDefault", c, ad, asp, f, p).Default; }

        /// <summary>
        /// All three depths go through Stage, which records the call with "=value" appended.
        /// </summary>
        public void SetRequested(string c, string f, string p, string v) { Stage(c, null, null, f, p, v); }
        public void SetRequested(string c, string ad, string f, string p, string v) { Stage(c, ad, null, f, p, v); }
        public void SetRequested(string c, string ad, string asp, string f, string p, string v) { Stage(c, ad, asp, f, p, v); }

        /// <summary> Requested values become current; each caste, adapter or aspect that changed raises value updated. </summary>
        public void Apply() { Calls.Add("Apply()"); Commit(); }
        /// <summary>
        /// The apply type is only recorded; both overloads commit in the same way.
        /// </summary>
        public void Apply(C4ApplyType applyType) { Calls.Add("Apply(" + applyType + ")"); Commit(); }

        /// <summary> Requested values go back to the current ones. </summary>
        public void Cancel()
        {
            // Every property at every level is reset. No event is raised, so subscribers do not
            // see a cancelled value.
            Calls.Add("Cancel()");
            foreach (SProperty p in Each().SelectMany(e => e.Value.Properties)) p.Requested = p.Current;
        }

        /// <summary> Current and requested values go back to the defaults. </summary>
        public void Factory()
        {
            Calls.Add("Factory()");
            // Current and requested both become the default, again without raising an event; a
            // following Apply then finds no difference and raises nothing.
            foreach (SProperty p in Each().SelectMany(e => e.Value.Properties)) p.Current = p.Requested = p.Default;
        }

        /// <summary> No saved profile and no hardware here: only recorded. </summary>
        public void Revert() { Calls.Add("Revert()"); }
        public void Refresh() { Calls.Add("Refresh()"); }

        /// <summary>
        /// These keys are built the same way as Key builds them for non-null parts, so a handler
        /// for "Wall.Projector1" is raised by changes staged or committed at exactly that level.
        /// </summary>
        public void SubscribeToValueUpdatedEvent(string c, NotifyCCAA h) { Subscribe("SubscribeToValueUpdatedEvent", Updated_, c, h, true); }
        public void SubscribeToValueUpdatedEvent(string c, string ad, NotifyCCAA h) { Subscribe("SubscribeToValueUpdatedEvent", Updated_, c + "." + ad, h, true); }
        public void SubscribeToValueUpdatedEvent(string c, string ad, string asp, NotifyCCAA h) { Subscribe("SubscribeToValueUpdatedEvent", Updated_, c + "." + ad + "." + asp, h, true); }
        public void SubscribeToValueChangesEvent(string c, NotifyCCAA h) { Subscribe("SubscribeToValueChangesEvent", Changes_, c, h, true); }
        public void SubscribeToValueChangesEvent(string c, string ad, NotifyCCAA h) { Subscribe("SubscribeToValueChangesEvent", Changes_, c + "." + ad, h, true); }
        public void SubscribeToValueChangesEvent(string c, string ad, string asp, NotifyCCAA h) { Subscribe("SubscribeToValueChangesEvent", Changes_, c + "." + ad + "." + asp, h, true); }
        public void UnSubscribeFromValueUpdatedEvent(string c, NotifyCCAA h) { Subscribe("UnSubscribeFromValueUpdatedEvent", Updated_, c, h, false); }
        public void UnSubscribeFromValueUpdatedEvent(string c, string ad, NotifyCCAA h) { Subscribe("UnSubscribeFromValueUpdatedEvent", Updated_, c + "." + ad, h, false); }
        public void UnSubscribeFromValueUpdatedEvent(string c, string ad, string asp, NotifyCCAA h) { Subscribe("UnSubscribeFromValueUpdatedEvent", Updated_, c + "." + ad + "." + asp, h, false); }
        public void UnSubscribeFromValueChangesEvent(string c, NotifyCCAA h) { Subscribe("UnSubscribeFromValueChangesEvent", Changes_, c, h, false); }
        public void UnSubscribeFromValueChangesEvent(string c, string ad, NotifyCCAA h) { Subscribe("UnSubscribeFromValueChangesEvent", Changes_, c + "." + ad, h, false); }
        public void UnSubscribeFromValueChangesEvent(string c, string ad, string asp, NotifyCCAA h) { Subscribe("UnSubscribeFromValueChangesEvent", Changes_, c + "." + ad + "." + asp, h, false); }

        /// <summary>
        /// A missing key leaves handlers null, and combining null with a handler gives the handler
        /// alone. Removing the last handler stores null under the key, which Raise checks for. A
        /// handler added twice runs twice, and each removal takes away one copy.
        /// </summary>
        private void Subscribe(string call, Dictionary<string, NotifyCCAA> events, string key, NotifyCCAA handler, bool add)
        {
            Calls.Add(call + "(" + key + ")");
            NotifyCCAA handlers;
            events.TryGetValue(key, out handlers);
            events[key] = add ? handlers + handler : handlers - handler;
        }

        /// <summary>
        /// The handlers run synchronously in the order they were added. An exception from one of
        /// them leaves Raise, skips the handlers after it, and in Commit also stops the loop, so
        /// later levels keep their uncommitted values.
        /// </summary>
        private void Raise(Dictionary<string, NotifyCCAA> events, string key, SCCAA item)
        {
            NotifyCCAA handlers;
            if (events.TryGetValue(key, out handlers) && handlers != null)
                handlers(this, item);
        }

        /// <summary> Every caste, adapter and aspect with its key CASTE[.ADAPTER[.ASPECT]]. </summary>
        private IEnumerable<KeyValuePair<string, SCCAA>> Each()
        {
            // The walk is depth first: a caste, then each of its adapters, each followed directly
            // by its aspects.
            foreach (SCaste c in Castes_)
            {
                yield return new KeyValuePair<string, SCCAA>(c.InstanceName, c);
                foreach (SAdapter ad in c.Adapters)
                {
                    yield return new KeyValuePair<string, SCCAA>(c.InstanceName + "." + ad.InstanceName, ad);
                    foreach (SAspect asp in ad.Aspects)
                        yield return new KeyValuePair<string, SCCAA>(c.InstanceName + "." + ad.InstanceName + "." + asp.InstanceName, asp);
                }
            }
        }

        /// <summary>
        /// Key("Wall", null, null) is "Wall", and Key("Wall", "Projector1", "Lens") is
        /// "Wall.Projector1.Lens".
        /// </summary>
        private static string Key(string c, string ad, string asp)
        {
            return c + (ad == null ? "" : "." + ad) + (asp == null ? "" : "." + asp);
        }

        private SCCAA Find(string key)
        {
            // This is a linear scan of the whole tree for each lookup; an unknown key makes First
            // throw InvalidOperationException.
            return Each().First(e => e.Key == key).Value;
        }

        private SProperty Property(string key, string f, string p)
        {
            // The first property with the same feature and name wins; an unknown pair throws
            // InvalidOperationException.
            return Find(key).Properties.First(x => x.Feature == f && x.Name == p);
        }

        private SProperty ById(string id)
        {
            // The last two parts are the feature and the property, and everything before them is
            // the key. An id needs at least three parts to reach any level of this tree.
            string[] parts = id.Split('.');
            int n = parts.Length;
            return Property(string.Join(".", parts, 0, n - 2), parts[n - 2], parts[n - 1]);
        }

        private SProperty Get(string call, string c, string ad, string asp, string f, string p)
        {
            string key = Key(c, ad, asp);
            // The call is recorded before the lookup, so an unknown path appears in Calls and then
            // throws.
            Calls.Add(call + "(" + key + "." + f + "." + p + ")");
            return Property(key, f, p);
        }

        /// <summary> Stages a value; the caste, adapter or aspect raises value changes (an end-user change). </summary>
        private void Stage(string c, string ad, string asp, string f, string p, string v)
        {
            string key = Key(c, ad, asp);
            Calls.Add("SetRequested(" + key + "." + f + "." + p + "=" + v + ")");
            Property(key, f, p).Requested = v;
            // Only the exact level that was staged raises an event: a value staged on
            // Wall.Projector1 does not notify a handler subscribed to Wall.
            Raise(Changes_, key, Find(key));
        }

        private void Commit()
        {
            // The list of levels is taken before any handler runs, and each level is then checked
            // on its own properties only.
            foreach (KeyValuePair<string, SCCAA> e in Each().ToList())
            {
                bool changed = false;
                foreach (SProperty p in e.Value.Properties.Where(x => x.Requested != x.Current))
                {
                    p.Current = p.Requested;
                    changed = true;
                }
                // A level raises value updated once at most, however many of its properties
                // changed, and a level whose requested and current values already match raises
                // nothing.
                if (changed)
                    Raise(Updated_, e.Key, e.Value);
            }
        }
    }
}
