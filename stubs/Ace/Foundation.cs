// Stand-in for the PRIRETIA ACE runtime's public C4 contract (namespace PRIRETIA.ACE.CLI.Foundation): the client
// interface IC4User, the runtime-side ICCCComRuntime, the connection point interfaces, the event delegate and the
// enums, written from CCCCom's calls only.

using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.CLI.Foundation
{
    /// <summary> Handler of a connection point: receives one string with the event data. </summary>
    public delegate void RuntimeEventDelegate(string eventData);

    /// <summary> Runtime events. CCCCom switches on these and C4ValueEventType as one int, so the values must differ. </summary>
    public enum C4RuntimeEventType
    {
        EVENT_LANGUAGE_CHANGED = 0,
        EVENT_RUNTIME_CHANGED = 1,
        EVENT_RUNTIME_UPDATED = 2
    }

    /// <summary> Value events (values apart from C4RuntimeEventType's, see there). </summary>
    public enum C4ValueEventType
    {
        EVENT_VALUE_UPDATED = 10,
        EVENT_END_USER_CHANGED = 11
    }

    /// <summary> Kind of COM connection point handed out by GetConnectionPoint. </summary>
    public enum C4ConnectionPointType
    {
        Dual,
        Dispatch
    }

    /// <summary> How Apply is carried out. CCCCom names no member; one placeholder so a caller can pass a value. </summary>
    public enum C4ApplyType
    {
        Normal
    }

    /// <summary> Connection point returned to clients. </summary>
    public interface IC4ConnectionPoint
    {
        event RuntimeEventDelegate HandleEvent;
        void Destroy();
    }

    /// <summary> COM event source interface of the dual connection point. </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IC4DualConnectionPoint
    {
        void HandleEvent(string eventData);
    }

    /// <summary> COM event source interface of the dispatch connection point. </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IC4DispatchConnectionPoint
    {
        void HandleEvent(string eventData);
    }

    /// <summary> The side of CCCCom the runtime calls. </summary>
    public interface ICCCComRuntime
    {
        bool Connected { get; set; }
        bool SetCCCReference(PRIRETIA.ACE.CLI.Foundation.Private.ICOM iRuntime);
        void ShutDown();
        void FireLanguageChanged(string languageCode);
        void FireRuntimeChanged(string eventData);
        void FireRuntimeUpdated(string eventData);
    }

    /// <summary> The side of CCCCom clients call. </summary>
    public interface IC4User
    {
        bool IsConnected();
        string GetValue(string sValueID);
        string SetValue(string sValueID, string sValue);
        string[] GetConfig();
        string GetCurrent(string castName, string featureName, string propertyName);
        string GetCurrent(string castName, string adapterName, string featureName, string propertyName);
        string GetCurrent(string castName, string adapterName, string aspectName, string featureName, string propertyName);
        string GetRequested(string castName, string featureName, string propertyName);
        string GetRequested(string castName, string adapterName, string featureName, string propertyName);
        string GetRequested(string castName, string adapterName, string aspectName, string featureName, string propertyName);
        string GetDefault(string castName, string featureName, string propertyName);
        string GetDefault(string castName, string adapterName, string featureName, string propertyName);
        string GetDefault(string castName, string adapterName, string aspectName, string featureName, string propertyName);
        void SetRequested(string castName, string featureName, string propertyName, string sValue);
        void SetRequested(string castName, string adapterName, string featureName, string propertyName, string sValue);
        void SetRequested(string castName, string adapterName, string aspectName, string featureName, string propertyName, string sValue);
        void Apply();
        void Apply(C4ApplyType applyType);
        void Cancel();
        string GetFullData();
        void Revert();
        void Factory();
        void Refresh();
        IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType, string castName);
        IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType, string castName, string adapterName);
        IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType, string castName, string adapterName, string aspectName);
        IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4RuntimeEventType eventType);
    }
}
