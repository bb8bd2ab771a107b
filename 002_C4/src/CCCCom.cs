#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.CLI.Foundation.Private;

#endregion

namespace C4
{
    /// <summary> Class that implements the IC4User interface (ActiveX Control). </summary>
    /// 
    [ClassInterface(ClassInterfaceType.None), Guid("CC7C96DF-1942-4d46-9FCD-810EF1C56C2D")]
    public class CCCCom : MarshalByRefObject, IC4User, ICCCComRuntime
    {
        #region Public Types

        /// <summary> Connection Point Class (Dual Interface) </summary>
        /// 
        [ClassInterface(ClassInterfaceType.None), Guid("20EFDD9D-A72A-44bd-B59B-160CDF17028C"), ComSourceInterfaces(typeof(IC4DualConnectionPoint))]
        public class C4DualConnectionPoint : C4ConnectionPoint
        {
            /// <summary> construct a runtime event connection point </summary>
            public C4DualConnectionPoint(String key, CCCCom com, C4RuntimeEventType eventType) : base(key, com, eventType) { }
            /// <summary> construct a cast level value event connection point </summary>
            public C4DualConnectionPoint(String key, CCCCom com, C4ValueEventType eventType, String casteName) : base(key, com, eventType, casteName) { }
            /// <summary> construct an adapter level value event connection point </summary>
            public C4DualConnectionPoint(String key, CCCCom com, C4ValueEventType eventType, String casteName, String adapterName) : base(key, com, eventType, casteName, adapterName) { }
            /// <summary> construct an aspect level value event connection point </summary>
            public C4DualConnectionPoint(String key, CCCCom com, C4ValueEventType eventType, String casteName, String adapterName, String aspectName) : base(key, com, eventType, casteName, adapterName, aspectName) { }
        }

        /// <summary> Connection Point Class (Dispatch Interface) </summary>
        /// 
        [ClassInterface(ClassInterfaceType.None), Guid("EBEA85D7-CF98-4c11-BC12-8693A2137E62"), ComSourceInterfaces(typeof(IC4DispatchConnectionPoint))]
        public class C4DispatchConnectionPoint : C4ConnectionPoint
        {
			/// <summary> construct a runtime event connection point </summary>
			public C4DispatchConnectionPoint(String key, CCCCom com, C4RuntimeEventType eventType) : base(key, com, eventType) { }
			/// <summary> construct a cast level value event connection point </summary>
			public C4DispatchConnectionPoint(String key, CCCCom com, C4ValueEventType eventType, String casteName) : base(key, com, eventType, casteName) { }
			/// <summary> construct an adapter level value event connection point </summary>
			public C4DispatchConnectionPoint(String key, CCCCom com, C4ValueEventType eventType, String casteName, String adapterName) : base(key, com, eventType, casteName, adapterName) { }
			/// <summary> construct an aspect level value event connection point </summary>
			public C4DispatchConnectionPoint(String key, CCCCom com, C4ValueEventType eventType, String casteName, String adapterName, String aspectName) : base(key, com, eventType, casteName, adapterName, aspectName) { }
		}

        /// <summary> Connection point (abstract base class) </summary>
        /// 
        public abstract class C4ConnectionPoint : MarshalByRefObject, IC4ConnectionPoint 
        {
            #region Public Data

            /// <summary> Event that is fired for connection points of type HandleEvent </summary>
            public event RuntimeEventDelegate HandleEvent
            {
                // Value events register this point with the runtime only when the first handler
                // arrives, so the runtime holds at most one FireEvent registration per connection
                // point however many clients attach.
                add
                {
                    // Once Destroy has released the last reference, the point is detached from its
                    // owner and refuses new handlers.
                    if (Destroyed_)
                    {
                        throw new COMException("Connection Point has been destroyed", -2147220728); // CCAA_END_USER_EVENTS_NOT_SUPPORTED
                    }

                    // Runtime events are forwarded straight to the owner's matching event, which
                    // FireLanguageChanged, FireRuntimeChanged and FireRuntimeUpdated raise.
                    switch (EventType_)
                    {
                        // EventType_ holds either enum as an int, so these cases only stay apart
                        // while the two enums' values stay distinct.
                        case (int)C4RuntimeEventType.EVENT_LANGUAGE_CHANGED:
                            Com_.LanguageChangedEvent_ += value;
                            break;

                        case (int)C4RuntimeEventType.EVENT_RUNTIME_CHANGED:
                            Com_.RuntimeChangedEvent_ += value;
                            break;

                        case (int)C4RuntimeEventType.EVENT_RUNTIME_UPDATED:
                            Com_.RuntimeUpdatedEvent_ += value;
                            break;

                        case (int)C4ValueEventType.EVENT_VALUE_UPDATED:
                            // A null HandleEvent_ here means this is the first handler; checking
                            // before the add below is what makes the runtime subscription happen
                            // once.
                            if (HandleEvent_ == null)
                            {
                                SubscribeToValueUpdatedEvent();
                            }
                            break;

                        case (int)C4ValueEventType.EVENT_END_USER_CHANGED:
                            if (HandleEvent_ == null)
                            {
                                SubscribeToValueChangesEvent();
                            }
                            break;

                        default:
                            break;
                    }

                    // Every handler is also kept locally, runtime events included, so Destroy can
                    // tell whether anything is still attached.
                    HandleEvent_ += value;

                    return;
                }

                // Mirrors add: the runtime subscription for value events is dropped only when the
                // last local handler goes.
                remove
                {
                    if (Destroyed_)
                    {
                        throw new COMException("Connection Point has been destroyed", -2147220728); // CCAA_END_USER_EVENTS_NOT_SUPPORTED
                    }

                    // The local handler is removed before the switch so the null checks below see
                    // whether it was the last one.
                    HandleEvent_ -= value;

                    switch (EventType_)
                    {
                        case (int)C4RuntimeEventType.EVENT_LANGUAGE_CHANGED:
                            Com_.LanguageChangedEvent_ -= value;
                            break;

                        case (int)C4RuntimeEventType.EVENT_RUNTIME_CHANGED:
                            Com_.RuntimeChangedEvent_ -= value;
                            break;

                        case (int)C4RuntimeEventType.EVENT_RUNTIME_UPDATED:
                            Com_.RuntimeUpdatedEvent_ -= value;
                            break;

                        case (int)C4ValueEventType.EVENT_VALUE_UPDATED:
                            // Only the last removal unsubscribes from the runtime, matching the
                            // single subscription made by the first add.
                            if (HandleEvent_ == null)
                            {
                                UnSubscribeFromValueUpdatedEvent();
                            }
                            break;

                        case (int)C4ValueEventType.EVENT_END_USER_CHANGED:
                            if (HandleEvent_ == null)
                            {
                                UnSubscribeFromValueChangesEvent();
                            }
                            break;

                        default:
                            break;
                    }
                }
            }

            /// <summary> Construct a runtime event connection point </summary>
            public C4ConnectionPoint(String key, CCCCom com, C4RuntimeEventType eventType)
            {
                // Null key or owner would break the dictionaries and the lock used in Destroy, so
                // both are rejected with the same invalid-argument HRESULT used across this class.
                if (null == key)
                {
                    throw new COMException("key", -2147220729); // CCAA_E_INVALIDARG
                }

                if (null == com)
                {
                    throw new COMException("com", -2147220729); // CCAA_E_INVALIDARG
                }

                Com_ = com;
                EventType_ = (int)eventType;
                Key_ = key;
                // Runtime event points leave the caste, adapter and aspect names null, so
                // EventLevel_ reports the cast level for them.
                Destroyed_ = false;
            }

            /// <summary> Construct a cast level value event connection point </summary>
            public C4ConnectionPoint(String key, CCCCom com, C4ValueEventType eventType, String casteName)
            {
                // A cast-level value point needs a caste name; the adapter and aspect constructors
                // chain through here, so every value point has one.
                if (null == key)
                {
                    throw new COMException("key", -2147220729); // CCAA_E_INVALIDARG
                }

                if (null == com)
                {
                    throw new COMException("com", -2147220729); // CCAA_E_INVALIDARG
                }

                if (null == casteName)
                {
                    throw new COMException("casteName", -2147220729); // CCAA_E_INVALIDARG
                }
                
                Com_ = com;
                EventType_ = (int)eventType;
                CasteName_ = casteName;
                Key_ = key;
                Destroyed_ = false;
            }

			/// <summary> Construct an adapter level value event connection point </summary>
			public C4ConnectionPoint(String key, CCCCom com, C4ValueEventType eventType, String casteName, String adapterName)
				: this(key, com, eventType, casteName)
			{
				// The adapter name is checked after the chained constructor has already set the
				// caste fields; a throw here still discards the whole object.
				if (null == adapterName)
				{
					throw new COMException("adapterName", -2147220729); // CCAA_E_INVALIDARG
				}

				AdapterName_ = adapterName;
			}

			/// <summary> Construct an aspect level value event connection point </summary>
			public C4ConnectionPoint(String key, CCCCom com, C4ValueEventType eventType, String casteName, String adapterName, String aspectName)
				: this (key, com, eventType, casteName, adapterName)
			{
				// Because this chains through the adapter constructor, an aspect-level point
				// always has an adapter name as well.
				if (null == aspectName)
				{
					throw new COMException("aspectName", -2147220729); // CCAA_E_INVALIDARG
				}
                   
                AspectName_ = aspectName;
			}

			/// <summary> Call to destroy the connection point </summary>
			public void Destroy()
			{
				// Uses the owner's lock so release cannot interleave with GetConnectionPoint
				// handing out or counting the same instance.
				lock (Com_.SynchObject_)
				{
					// Calling Destroy again after the final release throws rather than touching
					// counts that no longer exist.
					if (Destroyed_)
					{
						throw new COMException("Connection Point has been destroyed", -2147220728); // CCAA_END_USER_EVENTS_NOT_SUPPORTED
					}

					// This is the last ref to this connection point so really delete the connection point
					if (Com_.RefCount_[this] == 1)
					{
						// Nothing to detach if no handler was ever added or all were removed.
						if (HandleEvent_ != null)
						{
							switch (EventType_)
							{
								case (int)C4RuntimeEventType.EVENT_LANGUAGE_CHANGED:
									// Only this point's handlers leave the owner's event; those
									// added through any other connection point for the same
									// runtime event type stay.
									foreach (RuntimeEventDelegate handler in HandleEvent_.GetInvocationList())
										Com_.LanguageChangedEvent_ -= handler;
									break;

								case (int)C4RuntimeEventType.EVENT_RUNTIME_CHANGED:
									foreach (RuntimeEventDelegate handler in HandleEvent_.GetInvocationList())
										Com_.RuntimeChangedEvent_ -= handler;
									break;

								case (int)C4RuntimeEventType.EVENT_RUNTIME_UPDATED:
									foreach (RuntimeEventDelegate handler in HandleEvent_.GetInvocationList())
										Com_.RuntimeUpdatedEvent_ -= handler;
									break;

								case (int)C4ValueEventType.EVENT_END_USER_CHANGED:
									// The value-event subscription with the runtime is dropped
									// once here, whatever the number of local handlers.
									UnSubscribeFromValueChangesEvent();
									break;

								case (int)C4ValueEventType.EVENT_VALUE_UPDATED:
									UnSubscribeFromValueUpdatedEvent();
									break;

								default:
									break;
							}

							// Cleared after the switch so the runtime unsubscribe above ran while
							// handlers were still known to exist.
							HandleEvent_ = null;
						}

						// Both maps are cleaned together; a later GetConnectionPoint with the same
						// key builds a fresh instance with a count of one.
						Com_.RefCount_.Remove(this);
						Com_.ConnectionPoints_.Remove(Key_);

						// Set last, inside the lock, so add, remove and Destroy see a fully
						// released point only after cleanup finished.
						Destroyed_ = true;
					}
						// This is one ref to this connection point but not the last
					else
					{
						// Only the count changes; handlers stay attached for the remaining
						// holders.
						Com_.RefCount_[this] = Com_.RefCount_[this] - 1;
					}
				}
			}

			/// <summary> Overwritten to make class have an immortal lease (never call Dispose!!!) </summary>
			/// 
			public override object InitializeLifetimeService()
			{
				// A null lease makes the remoting lifetime infinite, so the point is not collected
				// while COM clients still hold it.
				return null;
			}

			#endregion

			#region Private Data

			/// <remarks> event level mask, used to describe which component we're subscribing to (cast, adapter, or aspect) </remarks>
			private enum EventLevel
			{
				/// <summary>
				/// The names of these members appear in the string handed to subscribers, so
				/// renaming them changes what clients receive.
				/// </summary>
				EVENT_LEVEL_CAST=0,
				EVENT_LEVEL_ADAPTER=1,
				EVENT_LEVEL_ASPECT=2
			}

			#endregion

			#region Private Members

			/// <summary> Determines the level (cast, adapter or aspect) the connection point subscribes to. </summary>
			private EventLevel EventLevel_
			{
				// Checked from most specific to least, so an aspect-level point, which also has
				// caste and adapter names, reports the aspect level.
				get
				{
					if (AspectName_ != null)
						return EventLevel.EVENT_LEVEL_ASPECT;
					if (AdapterName_ != null)
						return EventLevel.EVENT_LEVEL_ADAPTER;
					return EventLevel.EVENT_LEVEL_CAST;
				}
			}
			/// <summary> Local Container for the owning CCCCom instance</summary>
			private CCCCom Com_;

			/// <summary> Eventhandler for HandleEvent event subscription. </summary>
	        private event RuntimeEventDelegate HandleEvent_;
		
			/// <summary> Local Container for event type integer</summary>
			private int EventType_;

			/// <summary> Local Container for the unique caste name</summary>
			private String CasteName_;

			/// <summary> Local Container for the unique adapter name</summary>
			private String AdapterName_;

			/// <summary> Local Container for the unique aspect name</summary>
			private String AspectName_;

			/// <summary> Local Container for the unique key</summary>
			private String Key_;

			/// <summary> Local Container for the flag to determine if the connection point has been destroyed</summary>
			private bool Destroyed_;

			/// <summary> Fires the event delegate when the event is fired from the Com_. </summary>
			private void FireEvent(INamed sender, SCCAA sccaa)
			{
				// FireEvent is the runtime callback; with no local handlers left it does nothing.
				if (HandleEvent_ != null)
				{
					// Invoke the event delegates
					InvokeEventDelegates(sccaa, HandleEvent_);
				}
			}

			/// <summary> Invokes the event delegates. </summary>
			private void InvokeEventDelegates(SCCAA sccaa, RuntimeEventDelegate delegates)
			{
				string eventData = "";
				// Subscribers receive one string of level name and instance name, e.g.
				// "EVENT_LEVEL_ADAPTER:" followed by sccaa.InstanceName for an adapter-level
				// point.
				eventData = Enum.GetName(typeof(EventLevel), EventLevel_) + ":" + sccaa.InstanceName;
				// Each subscriber is invoked on its own so an exception from one is logged and the
				// rest still run.
				foreach (Delegate d in delegates.GetInvocationList())
				{
					// A new argument array is built per call in case a callee alters it.
					Object[] parameters = new Object[] { eventData};
					try
					{
						d.DynamicInvoke(parameters);
					}
					catch (Exception ex)
					{
						LogMessages.Exception(ex);
					}
				}
				return;
			}

			/// <summary> Subscribe to the value updated event from the Com_ runtime. </summary>
			private void SubscribeToValueUpdatedEvent()
			{
				// The overload used must match the level, so the runtime notifies for exactly the
				// caste, adapter or aspect this point was built for.
				switch (EventLevel_)
				{
					default:
						break;
					case EventLevel.EVENT_LEVEL_CAST:
						// A new NotifyCCAA over FireEvent on this instance compares equal to later
						// ones, which is what lets the unsubscribe methods remove it.
						Com_.Runtime_.SubscribeToValueUpdatedEvent(CasteName_, new NotifyCCAA(FireEvent));
						break;
					case EventLevel.EVENT_LEVEL_ADAPTER:
						Com_.Runtime_.SubscribeToValueUpdatedEvent(CasteName_, AdapterName_, new NotifyCCAA(FireEvent));
						break;
					case EventLevel.EVENT_LEVEL_ASPECT:
						Com_.Runtime_.SubscribeToValueUpdatedEvent(CasteName_, AdapterName_, AspectName_, new NotifyCCAA(FireEvent));
						break;
				}
			}
			/// <summary> Subscribe to the value changes event from the Com_ runtime. </summary>
			private void SubscribeToValueChangesEvent()
			{
				// Same level dispatch as the value-updated subscription, for end-user change
				// events.
				switch (EventLevel_)
				{
					default:
						break;
					case EventLevel.EVENT_LEVEL_CAST:
						Com_.Runtime_.SubscribeToValueChangesEvent(CasteName_, new NotifyCCAA(FireEvent));
						break;
					case EventLevel.EVENT_LEVEL_ADAPTER:
						Com_.Runtime_.SubscribeToValueChangesEvent(CasteName_, AdapterName_, new NotifyCCAA(FireEvent));
						break;
					case EventLevel.EVENT_LEVEL_ASPECT:
						Com_.Runtime_.SubscribeToValueChangesEvent(CasteName_, AdapterName_, AspectName_, new NotifyCCAA(FireEvent));
						break;
				}
			}

			/// <summary> Unsubscribe from the value updated event from the Com_ runtime. </summary>
			private void UnSubscribeFromValueUpdatedEvent()
			{
				// Must use the same level and names as the subscribe call, otherwise the runtime
				// would not find the registration to remove.
				switch (EventLevel_)
				{
					default:
						break;
					case EventLevel.EVENT_LEVEL_CAST:
						Com_.Runtime_.UnSubscribeFromValueUpdatedEvent(CasteName_, new NotifyCCAA(FireEvent));
						break;
					case EventLevel.EVENT_LEVEL_ADAPTER:
						Com_.Runtime_.UnSubscribeFromValueUpdatedEvent(CasteName_, AdapterName_, new NotifyCCAA(FireEvent));
						break;
					case EventLevel.EVENT_LEVEL_ASPECT:
						Com_.Runtime_.UnSubscribeFromValueUpdatedEvent(CasteName_, AdapterName_, AspectName_, new NotifyCCAA(FireEvent));
						break;
				}
			}

			/// <summary> Unsubscribe from the value changes event from the Com_ runtime. </summary>
			private void UnSubscribeFromValueChangesEvent()
			{
				// Counterpart of SubscribeToValueChangesEvent; level and names must match for the
				// removal to find its entry.
				switch (EventLevel_)
				{
					default:
						break;
					case EventLevel.EVENT_LEVEL_CAST:
						Com_.Runtime_.UnSubscribeFromValueChangesEvent(CasteName_, new NotifyCCAA(FireEvent));
						break;
					case EventLevel.EVENT_LEVEL_ADAPTER:
						Com_.Runtime_.UnSubscribeFromValueChangesEvent(CasteName_, AdapterName_, new NotifyCCAA(FireEvent));
						break;
					case EventLevel.EVENT_LEVEL_ASPECT:
						Com_.Runtime_.UnSubscribeFromValueChangesEvent(CasteName_, AdapterName_, AspectName_, new NotifyCCAA(FireEvent));
						break;
				}
			}

			#endregion
		}

		/// <summary> Constructor of a CCCCOM() instance. </summary>
        /// 
        public CCCCom()
        {
            // The three collections are created together; every access to the two dictionaries
            // goes through this lock object.
            SynchObject_ = new Object();
            // Maps key to the shared connection point, so equal requests get the same instance.
            ConnectionPoints_ = new Dictionary<String, IC4ConnectionPoint>();
            // Counts how many GetConnectionPoint calls each shared instance has outstanding;
            // Destroy decrements it.
            RefCount_ = new Dictionary<IC4ConnectionPoint, Int32>();
        }

        #endregion

        #region Methods

        /// <summary> Gets or sets the connected flag </summary>
        /// 
        public bool Connected
        {
            get
            {
                return Connected_;
            }

            set
            {
                Connected_ = value;
            }
        }

        /// <summary> Accepts a reference to the ICOM </summary>
        /// 
        /// <remarks> This instance is used to get a reference to the ICCCRuntimeInterface
        /// </remarks>
        /// 
        /// <param name="iRuntime"> Reference to the ICCCRuntimeInterface </param>
        public bool SetCCCReference(ICOM iRuntime)
        {
            // Every forwarding method below uses Runtime_, so this must succeed before any of them
            // is called.
            if (null == iRuntime)
            {
                LogMessages.ReportErrorAndThrowException("iRuntime");
            }

            Runtime_ = iRuntime;

            return true;
        }

        /// <summary> Shut down the runtime </summary>
        /// 
        public void ShutDown()
        {
        }

        /// <summary> Fire the language changed event </summary>
        /// 
        /// <remarks> Called by the CCC Manager runtime to fire the language changed event </remarks>
        /// 
        /// <param name="languageCode"> Language assigned </param>
        public void FireLanguageChanged(String languageCode)
        {
            // The argument array is built even with no subscribers; the null check below avoids
            // calling GetInvocationList on a null delegate.
            Object[] parameters = new Object[] { languageCode };
            // The event is null when no connection point has added a handler or Destroy cleared
            // them.
            if (LanguageChangedEvent_ != null)
            {
                InvokeEventDelegates(LanguageChangedEvent_, parameters);
            }
        }

        /// <summary> Fire the runtime changed event </summary>
        /// 
        /// <remarks> Called by the CCC Manager runtime to fire the runtime changed event </remarks>
        /// 
        /// <param name="eventData"> Includes the Profile Name </param>
        public void FireRuntimeChanged(String eventData)
        {
            // Same pattern as FireLanguageChanged for the runtime changed event.
            Object[] parameters = new Object[] { eventData };
            if (RuntimeChangedEvent_ != null)
            {
                InvokeEventDelegates(RuntimeChangedEvent_, parameters);
            }
        }

        /// <summary> Fire the runtime updated event </summary>
        /// 
        /// <remarks> Called by the CCC Manager runtime to fire the runtime updated event </remarks>
        /// 
        /// <param name="eventData"> Includes the Profile Name </param>
        public void FireRuntimeUpdated(String eventData)
        {
            // Same pattern as FireLanguageChanged for the runtime updated event.
            Object[] parameters = new Object[] { eventData };
            if (RuntimeUpdatedEvent_ != null)
            {
                InvokeEventDelegates(RuntimeUpdatedEvent_, parameters);
            }
        }

        // ICC2Com methods ///////////////////////////////////////////////////////////////

        /// <summary> determines if the communication services has been connected </summary>
        ///
        /// <returns> It returns a boolean value.  True, if connected and False if not.</returns>
        public bool IsConnected()
        {
            // Only reflects what was last assigned through Connected; nothing here checks the
            // runtime itself.
            return Connected_;
        }

        /// <summary> A variable field for specifying the return result for the GetValue method. </summary>
        ///  
        /// <remarks>    The returned "value" is really an XML file made of CCAA child elements, which include: 
        ///              (1) the SADAPTER element encapsulating attribute information, 
        ///              (2) six SPROPERTY elements encapsulating Property Rule information and 
        ///              (3) the SASPECT elements encapsulating attribute information.  This is the same data 
        ///              format used by the SetValue method to set a caste's attributes/properties.  </remarks>
        ///  
        /// <param name="sValueID"> alpha-numeric string of form: 'CASTNAME.ADAPTERNAME.ASPECTNAME.FEATURENAME.PROPERTYNAME' </param>
        /// 
        /// <returns> The XML </returns>
        ///
        public String GetValue(String sValueID)
        {
            // Nulls are rejected here with the invalid-argument HRESULT rather than reaching the
            // runtime.
            if (null == sValueID)
            {
                throw new COMException("sValueID", -2147220729); // CCAA_E_INVALIDARG
            }

            return (Runtime_.GetValue(sValueID));
        }

        /// <summary> A variable field for specifying the arguments for the SetValue method. </summary>
        /// 
        /// <remarks>    The "value" is really an XML file made of CCAA child elements, which include: 
        ///              (1) the SADAPTER element encapsulating attribute information, 
        ///              (2) six SPROPERTY elements encapsulating Property Rule information and 
        ///              (3) the SASPECT elements encapsulating attribute information.  This is the same data 
        ///              format used by the GetValue method which returns a caste's attributes/properties.  </remarks>
        ///  
        /// <param name="sValueID"> alpha-numeric string of form: 'CASTNAME.ADAPTERNAME.ASPECTNAME.FEATURENAME.PROPERTYNAME' </param>
        /// <param name="sValue"> XML String </param>
        /// 
        /// <returns> "Success" string </returns>
        ///
        public String SetValue(String sValueID, String sValue)
        {
            // Both the value ID and the XML must be non-null before forwarding.
            if (null == sValueID)
            {
                throw new COMException("sValueID", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == sValue)
            {
                throw new COMException("sValue", -2147220729); // CCAA_E_INVALIDARG
            }

            return (Runtime_.SetValue(sValueID, sValue));
        }

        /// <summary> A field for specifying the array of values being returned by both the CCAA and ICC2Com GetConfig methods. </summary>
        ///  
        /// <remarks>    Array of caste names under management by the runtime. NOTE: the FC Manager will return an XML String
        ///              Configuration File upon receiving the GetConfig method request. </remarks>
        ///  
        /// <returns>Array of Caste Names</returns>
        ///
        public String[] GetConfig()
        {
            return (Runtime_.GetConfig());
        }

        /// <summary> GetCurrent field used both by the CCAA and ICC2Com GetCurrent methods. </summary>
        ///  
        /// <remarks>    Used to query for current property values where all four inputs must be valid targets. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// 
        /// <returns>String represents the property value</returns>
        ///
        public String GetCurrent(String castName, String featureName, String propertyName)
        {
            // The overloads differ only in how many path names they take; each one rejects a null
            // name before forwarding, in argument order.
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            return (Runtime_.GetCurrent(castName, featureName, propertyName));
        }

        /// <summary> GetCurrent field used both by the CCAA and ICC2Com GetCurrent methods. </summary>
        ///  
        /// <remarks>    Used to query for current property values where all four inputs must be valid targets. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="adapterName">   String constant representing the target adapter name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// 
        /// <returns>String represents the property value</returns>
        ///
        public String GetCurrent(String castName, String adapterName, String featureName, String propertyName)
        {
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == adapterName)
            {
                throw new COMException("adapterName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            return (Runtime_.GetCurrent(castName, adapterName, featureName, propertyName));
        }

        /// <summary> GetCurrent field used both by the CCAA and ICC2Com GetCurrent methods. </summary>
        ///  
        /// <remarks>    Used to query for current property values where all four inputs must be valid targets. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="adapterName">   String constant representing the target adapter name </param>
        /// <param name="aspectName">   String constant representing the target aspect name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// 
        /// <returns>String represents the property value</returns>
        ///
        public String GetCurrent(String castName, String adapterName, String aspectName, String featureName, String propertyName)
        {
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == adapterName)
            {
                throw new COMException("adapterName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == aspectName)
            {
                throw new COMException("aspectName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            return (Runtime_.GetCurrent(castName, adapterName, aspectName, featureName, propertyName));
        }

        /// <summary> GetRequested field used both by the CCAA and ICC2Com GetRequested methods. </summary>
        ///  
        /// <remarks>    Used to query for requested (staged, unapplied) property values. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// 
        /// <returns>String represents the property value</returns>
        ///
        public String GetRequested(String castName, String featureName, String propertyName)
        {
            // Same null checks as GetCurrent; only the runtime query differs.
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            return (Runtime_.GetRequested(castName, featureName, propertyName));
        }

        /// <summary> GetRequested field used both by the CCAA and ICC2Com GetRequested methods. </summary>
        ///  
        /// <remarks>    Used to query for requested (staged, unapplied) property values. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="adapterName">   String constant representing the target adapter name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// 
        /// <returns>String represents the property value</returns>
        ///
        public String GetRequested(String castName, String adapterName, String featureName, String propertyName)
        {
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == adapterName)
            {
                throw new COMException("adapterName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            return (Runtime_.GetRequested(castName, adapterName, featureName, propertyName));
        }

        /// <summary> GetRequested field used both by the CCAA and ICC2Com GetRequested methods. </summary>
        ///  
        /// <remarks>    Used to query for requested (staged, unapplied) property values. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="adapterName">   String constant representing the target adapter name </param>
        /// <param name="aspectName">   String constant representing the target aspect name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// 
        /// <returns>String represents the property value</returns>
        ///
        public String GetRequested(String castName, String adapterName, String aspectName, String featureName, String propertyName)
        {
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == adapterName)
            {
                throw new COMException("adapterName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == aspectName)
            {
                throw new COMException("aspectName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            return (Runtime_.GetRequested(castName, adapterName, aspectName, featureName, propertyName));
        }

        /// <summary> GetDefault field used both by the CCAA and ICC2Com GetDefault methods. </summary>
        ///  
        /// <remarks>    Used to query for original (default) property values. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// 
        /// <returns>String represents the property value</returns>
        ///
        public String GetDefault(String castName, String featureName, String propertyName)
        {
            // Same null checks as GetCurrent; only the runtime query differs.
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            return (Runtime_.GetDefault(castName, featureName, propertyName));
        }

        /// <summary> GetDefault field used both by the CCAA and ICC2Com GetDefault methods. </summary>
        ///  
        /// <remarks>    Used to query for original (default) property values. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="adapterName">   String constant representing the target adapter name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// 
        /// <returns>String represents the property value</returns>
        ///
        public String GetDefault(String castName, String adapterName, String featureName, String propertyName)
        {
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == adapterName)
            {
                throw new COMException("adapterName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            return (Runtime_.GetDefault(castName, adapterName, featureName, propertyName));
        }

        /// <summary> GetDefault field used both by the CCAA and ICC2Com GetDefault methods. </summary>
        ///  
        /// <remarks>    Used to query for original (default) property values. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="adapterName">   String constant representing the target adapter name </param>
        /// <param name="aspectName">   String constant representing the target aspect name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// 
        /// <returns>String represents the property value</returns>
        ///
        public String GetDefault(String castName, String adapterName, String aspectName, String featureName, String propertyName)
        {
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == adapterName)
            {
                throw new COMException("adapterName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == aspectName)
            {
                throw new COMException("aspectName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            return (Runtime_.GetDefault(castName, adapterName, aspectName, featureName, propertyName));
        }

        /// <summary> SetRequested field used both by the CCAA and ICC2Com SetRequested methods. </summary>
        ///  
        /// <remarks>    Used to identify a staged (requested) property value. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// <param name="sValue">  String constant representing the property value </param> 
        ///
        public void SetRequested(String castName, String featureName, String propertyName, String sValue)
        {
            // The value itself must be non-null as well as every name in the path.
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == sValue)
            {
                throw new COMException("sValue", -2147220729); // CCAA_E_INVALIDARG
            }

            Runtime_.SetRequested(castName, featureName, propertyName, sValue);
        }

        /// <summary> SetRequested field used both by the CCAA and ICC2Com SetRequested methods. </summary>
        ///  
        /// <remarks>    Used to identify a staged (requested) property value. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="adapterName">   String constant representing the adapter name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// <param name="sValue">  String constant representing the property value </param> 
        ///
        public void SetRequested(String castName, String adapterName, String featureName, String propertyName, String sValue)
        {
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == adapterName)
            {
                throw new COMException("adapterName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == sValue)
            {
                throw new COMException("sValue", -2147220729); // CCAA_E_INVALIDARG
            }

            Runtime_.SetRequested(castName, adapterName, featureName, propertyName, sValue);
        }

        /// <summary> SetRequested field used both by the CCAA and ICC2Com SetRequested methods. </summary>
        ///  
        /// <remarks>    Used to identify a staged (requested) property value. </remarks>
        ///  
        /// <param name="castName">   String constant representing the caste name </param>
        /// <param name="adapterName">   String constant representing the adapter name </param>
        /// <param name="aspectName">   String constant representing the aspect name </param>
        /// <param name="featureName">   String constant representing the target feature name  </param>
        /// <param name="propertyName">  String property constant representing the target property name  </param>
        /// <param name="sValue">  String constant representing the property value </param> 
        ///
        public void SetRequested(String castName, String adapterName, String aspectName, String featureName, String propertyName, String sValue)
        {
            if (null == castName)
            {
                throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == adapterName)
            {
                throw new COMException("adapterName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == aspectName)
            {
                throw new COMException("aspectName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == featureName)
            {
                throw new COMException("featureName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == propertyName)
            {
                throw new COMException("propertyName", -2147220729); // CCAA_E_INVALIDARG
            }

            if (null == sValue)
            {
                throw new COMException("sValue", -2147220729); // CCAA_E_INVALIDARG
            }

            Runtime_.SetRequested(castName, adapterName, aspectName, featureName, propertyName, sValue);
        }

        /// <summary> Apply method used both by the CCAA and ICC2Com Apply methods. </summary>
        /// 
        /// <remarks>    Causes the Request property values to be sent to the Caste hardware; this activates
        ///              the Change Pending Status until the Caste acknowledges it received, verified, and
        ///              started processing the new property values.  At some point the Current property
        ///              value will then change to the Requested value. </remarks>
        ///  
        public void Apply()
        {
            // Forwards straight to the runtime; state handling lives there.
            Runtime_.Apply();
        }

        /// <summary> Apply method used both by the CCAA and ICC2Com Apply methods. </summary>
        public void Apply(C4ApplyType applyType)
        {
            Runtime_.Apply(applyType);
        }

        /// <summary> Cancel method used both by the CCAA and ICC2Com Revert methods. </summary>
        /// 
        /// <remarks>    This method causes the Requested values to update their values to
        ///              the values stored in the Current properties.   </remarks>
        ///
        public void Cancel()
        {
            Runtime_.Cancel();
        }

        /// <summary> field used both by the CCAA and ICC2Com methods. </summary>
        /// 
        /// <remarks>    A function to return a string containing all settable properties for all
        ///              adapters and aspects of only one caste. The property data will be requested
        ///              and returned as Current property data. This property data can be edited and 
        ///              returned back to the caste using the ICC2Com::SetValue(String sValueID, String pszValue)
        ///              method.
        ///              This function will get full-data for caste with name CASTNAME with property data. 
        ///              GetFullData is a shortcut for getting data that can also be accomplished using GetValue. </remarks>
        ///              
        public String GetFullData()
        {
            // The XML of every caste is concatenated and wrapped once at the end, so the result
            // has a single ccaa root.
            StringBuilder objReturnXml = new StringBuilder();
            // The count is read once before the loop.
            for (Int32 i = 0, nCount = Runtime_.CasteList.Count; i < nCount; ++i)
            {
                XCasteBase objCaste = Runtime_.CasteList.Get(i);
                // Null entries and castes without a RefCaste are skipped, so an empty or all-null
                // list still yields an empty ccaa document.
                if (objCaste != null)
                {
                    HCaste hCaste = objCaste.RefCaste;
                    if (hCaste != null)
                    {
                        SCaste hSCaste = hCaste.SCaste;

                        // Same builder options as ListCasteAsXml, so output from both has the same
                        // shape.
                        var builder = new CCAAXmlBuilder(ProfileControllingOptions.kProfileControllingRO | 
                                                         ProfileControllingOptions.kProfileControllingRD | 
                                                         ProfileControllingOptions.kProfileControllingD,
                                                         CCAAXmlBuilder.IncludedValues.kCurrent | 
                                                         CCAAXmlBuilder.IncludedValues.kDefault | 
                                                         CCAAXmlBuilder.IncludedValues.kRequested, false, true, false, false, false, false, false);

                        objReturnXml.Append(builder.BuildCasteXmlString(hSCaste));
                    }
                }
            }

            // Wrapping makes the concatenated caste elements one well-formed document.
            return BuildXmlDocument(objReturnXml.ToString());
        }
		/// <summary> Revert method used both by the CCAA and ICC2Com Revert methods. </summary>
		/// 
		/// <remarks>    This method causes the value from the most recent profile save that include the current values to:
		///              (1) update the current and request values of the runtime
		///              (2) update the state of the runtime to indicate no changes pending
		///              (3) send the current profile data to the caste
		///              Saving the profile can be done using the following method calls: SaveProfile(String type), SaveProfileFile(), 
		///              and SaveCurrentAsDefault(String type).  Please see Chapter-10 in the Documentation and Specification User Guide 
		///              for more information on the Revert method. </remarks>
		///
		public void Revert()
		{
			Runtime_.Revert();
		}

		/// <summary> Factory method used both by the CCAA and ICC2Com Factory methods. </summary>
		/// 
		/// <remarks>    This method causes the default (original) profile values to:
		///              (1) update the current and request values of the runtime
		///              (2) update the state of the runtime to indicate no changes pending
		///              (3) send the current profile data to the caste
		///              Please see Chapter-10 in the Documentation and Specification User Guide for more information on the Factory method. </remarks>
		///
		public void Factory()
		{
			Runtime_.Factory();
		}

		/// <summary> Refresh method used both by the CCAA and ICC2Com Refresh methods. </summary>
		///   
		/// <remarks>    The Refresh method is used to force current property values to be constantly re-read from
		///              their source. Once this method is called, all GetCurrent calls will initiate an
		///              immediate targeted read. This normally puts a load on the target system and therefore
		///              needs to be used judiciously. </remarks>
		///              
		public void Refresh()
		{
			Runtime_.Refresh();
		}

		/// <summary> GetConnectionPoint methods used both by the CCAA and ICC2Com GetConnectionPoint methods. </summary>
		///   
		/// <remarks>    Instantiates a class of IC4ConnectionPoint instances responsible for
		///              event notification. ::C4DispatchConnectionPoint is a connection point for the dispatch interface, 
		///              the ::C4DualConnectionPoint is a connection point for the dual interface, a specialized
		///              interface used by LabViewTM. </remarks>
		public IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType, String castName)
		{
			if (null == castName)
			{
				throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
			}

			// The key joins the point type, event type and names with dots, e.g.
			// "Dispatch.EVENT_VALUE_UPDATED.Cast1"; adapter and aspect overloads append their
			// names, so points for different levels never share a key.
			String key = (Enum.GetName(typeof(C4ConnectionPointType), connectionPointType) + "." +
				Enum.GetName(typeof(C4ValueEventType), eventType) + "." + castName);

			IC4ConnectionPoint connectionPoint = null;

			// Lookup, creation and counting happen under one lock so two callers for the same key
			// cannot create two instances.
			lock (SynchObject_)
			{
				// Connection point already exists, increment ref count
				if (ConnectionPoints_.ContainsKey(key))
				{
					connectionPoint = ConnectionPoints_[key];
					// An existing point is shared and its count raised; the caller must call
					// Destroy once for each time it received it.
					RefCount_[connectionPoint] = RefCount_[connectionPoint] + 1;
				}
					// Connection point doesn't exist, create a new connection point
				else
				{
					// Create dispatch type connection point
					if (connectionPointType == C4ConnectionPointType.Dispatch)
					{
						// Only Dispatch selects the dispatch class; any other connection point
						// type gets the dual class.
						connectionPoint = new C4DispatchConnectionPoint(key, this, eventType, castName);
					}
						// Create dual type connection point
					else
					{
						connectionPoint = new C4DualConnectionPoint(key, this, eventType, castName);
					}

					ConnectionPoints_[key] = connectionPoint;
					// A new point starts with one reference, which the first Destroy releases.
					RefCount_[connectionPoint] = 1;
				}
			}

			return connectionPoint;
		}

		/// <summary> GetConnectionPoint methods used both by the CCAA and ICC2Com GetConnectionPoint methods. </summary>
		///  
		/// <remarks>    Instantiates a class of IC4ConnectionPoint instances responsible for
		///              event notification. ::C4DispatchConnectionPoint is a connection point for the dispatch interface, 
		///              the ::C4DualConnectionPoint is a connection point for the dual interface, a specialized
		///              interface used by LabViewTM. </remarks>
		public IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType, String castName, String adapterName)
		{
			if (null == castName)
			{
				throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
			}

			if (null == adapterName)
			{
				throw new COMException("adapterName", -2147220729); // CCAA_E_INVALIDARG
			}

			// Adapter-level key, e.g. "Dispatch.EVENT_VALUE_UPDATED.Cast1.Adapter1".
			String key = (Enum.GetName(typeof(C4ConnectionPointType), connectionPointType) + "." +
				Enum.GetName(typeof(C4ValueEventType), eventType) + "." + castName + "." + adapterName);

			IC4ConnectionPoint connectionPoint = null;

			// Same locked find-or-create and reference counting as the caste-level overload.
			lock (SynchObject_)
			{
				// Connection point already exists, increment ref count
				if (ConnectionPoints_.ContainsKey(key))
				{
					connectionPoint = ConnectionPoints_[key];
					RefCount_[connectionPoint] = RefCount_[connectionPoint] + 1;
				}
					// Connection point doesn't exist, create a new connection point
				else
				{
					// Create dispatch type connection point
					if (connectionPointType == C4ConnectionPointType.Dispatch)
					{
						connectionPoint = new C4DispatchConnectionPoint(key, this, eventType, castName, adapterName);
					}
						// Create dual type connection point
					else
					{
						connectionPoint = new C4DualConnectionPoint(key, this, eventType, castName, adapterName);
					}

					ConnectionPoints_[key] = connectionPoint;
					RefCount_[connectionPoint] = 1;
				}
			}

			return connectionPoint;
		}

		/// <summary> GetConnectionPoint methods used both by the CCAA and ICC2Com GetConnectionPoint methods. </summary>
		/// 
		/// <remarks>    Instantiates a class of IC4ConnectionPoint instances responsible for
		///              event notification. ::C4DispatchConnectionPoint is a connection point for the dispatch interface, 
		///              the ::C4DualConnectionPoint is a connection point for the dual interface, a specialized
		///              interface used by LabViewTM. </remarks>
		public IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType, String castName, String adapterName, String aspectName)
		{
			if (null == castName)
			{
				throw new COMException("castName", -2147220729); // CCAA_E_INVALIDARG
			}

			if (null == adapterName)
			{
				throw new COMException("adapterName", -2147220729); // CCAA_E_INVALIDARG
			}

			if (null == aspectName)
			{
				throw new COMException("aspectName", -2147220729); // CCAA_E_INVALIDARG
			}

			// Aspect-level key, e.g. "Dispatch.EVENT_VALUE_UPDATED.Cast1.Adapter1.Aspect1".
			String key = (Enum.GetName(typeof(C4ConnectionPointType), connectionPointType)
				+ "." + Enum.GetName(typeof(C4ValueEventType), eventType)
				+ "." + castName + "." + adapterName + "." + aspectName);

			IC4ConnectionPoint connectionPoint = null;

			// Same locked find-or-create and reference counting as the caste-level overload.
			lock (SynchObject_)
			{
				// Connection point already exists, increment ref count
				if (ConnectionPoints_.ContainsKey(key))
				{
					connectionPoint = ConnectionPoints_[key];
					RefCount_[connectionPoint] = RefCount_[connectionPoint] + 1;
				}
					// Connection point doesn't exist, create a new connection point
				else
				{
					// Create dispatch type connection point
					if (connectionPointType == C4ConnectionPointType.Dispatch)
					{
						connectionPoint = new C4DispatchConnectionPoint(key, this, eventType, castName, adapterName, aspectName);
					}
						// Create dual type connection point
					else
					{
						connectionPoint = new C4DualConnectionPoint(key, this, eventType, castName, adapterName, aspectName);
					}

					ConnectionPoints_[key] = connectionPoint;
					RefCount_[connectionPoint] = 1;
				}
			}

			return connectionPoint;
		}

		/// <summary> GetConnectionPoint methods used both by the CCAA and ICC2Com GetConnectionPoint methods. </summary>
		/// 
		/// <remarks>    Instantiates a class of IC4ConnectionPoint instances responsible for
		///              event notification. ::C4DispatchConnectionPoint is a connection point for the dispatch interface, 
		///              the ::C4DualConnectionPoint is a connection point for the dual interface, a specialized
		///              interface used by LabViewTM. </remarks>
		public IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4RuntimeEventType eventType)
		{
			// Runtime event keys carry no names, e.g. "Dispatch.EVENT_LANGUAGE_CHANGED", so one
			// point per type and event is shared by all callers.
			String key = Enum.GetName(typeof(C4ConnectionPointType), connectionPointType)
						 + "." + Enum.GetName(typeof(C4RuntimeEventType), eventType);

			IC4ConnectionPoint connectionPoint = null;

			// Same locked find-or-create and reference counting as the value-event overloads.
			lock (SynchObject_)
			{
				// Connection point already exists, increment ref count
				if (ConnectionPoints_.ContainsKey(key))
				{
					connectionPoint = ConnectionPoints_[key];
					RefCount_[connectionPoint] = RefCount_[connectionPoint] + 1;
				}
					// Connection point doesn't exist, create a new connection point
				else
				{
					// Create dispatch type connection point
					if (connectionPointType == C4ConnectionPointType.Dispatch)
					{
						connectionPoint = new C4DispatchConnectionPoint(key, this, eventType);
					}
						// Create dual type connection point
					else
					{
						connectionPoint = new C4DualConnectionPoint(key, this, eventType);
					}

					ConnectionPoints_[key] = connectionPoint;
					RefCount_[connectionPoint] = 1;
				}
			}

			return connectionPoint;
		}

		/// <summary> Overwritten to make class have an immortal lease (never call Dispose!!!) </summary>
		/// 
		/// <remarks> This is done because ccem gets a reference of this to Com object which it never releases </remarks>
		/// 
		public override object InitializeLifetimeService()
		{
			// A null lease keeps this object alive for as long as the process runs, since the
			// holder never releases it.
			return null;
		}

		#endregion

		#region Private Members and Methods

		/// <summary> ensure the returned XML is wrapped in a valid document element </summary>
		/// 
		private String BuildXmlDocument(String xmlElement)
		{
			StringBuilder documentBuilder = new StringBuilder();
			// Adds the XML declaration and a single ccaa root around the given elements; an empty
			// input gives an empty ccaa element.
			documentBuilder.AppendFormat("<?xml version=\"1.0\" encoding=\"utf-8\"?><ccaa>{0}</ccaa>", xmlElement);
			return documentBuilder.ToString();
		}

		/// <summary> Builds XML for the caste </summary>
		/// 
		/// <remarks> This queries the caste for XML defining itself which includes
		///           its adapters and their properties, and then packages that 
		///           data into \<ccaa> elements </remarks>
		/// 
		/// <param name="caste"> The caste to get the data from </param>
		/// 
		/// <returns> An \<ccaa> element containing the data </returns>
		/// 
		private String ListCasteAsXml(SCaste caste)
		{
			if (null == caste)
			{
				throw new COMException("caste", -2147220729); // CCAA_E_INVALIDARG
			}

			// Same option set as GetFullData so single-caste output matches one entry of the full
			// dump.
			var builder = new CCAAXmlBuilder(ProfileControllingOptions.kProfileControllingRO |
											 ProfileControllingOptions.kProfileControllingRD |
											 ProfileControllingOptions.kProfileControllingD,
											 CCAAXmlBuilder.IncludedValues.kCurrent |
											 CCAAXmlBuilder.IncludedValues.kDefault |
											 CCAAXmlBuilder.IncludedValues.kRequested, false, true, false, false, false, false, false);

			return BuildXmlDocument(builder.BuildCasteXmlString(caste));
		}

        /// <summary> Builds XML for the adapter </summary>
        /// 
        /// <remarks> This queries the adapter for XML defining itself which includes
        ///           its properties, and then packages that data into a \<ccaa> element </remarks>
        /// 
        /// <param name="adapter"> The adapter to get the data from </param>
        /// 
        /// <returns> An \<ccaa> element containing the data </returns>
        /// 
        private String ListAdapterAsXml(SAdapter adapter)
        {
            if (null == adapter)
            {
                throw new COMException("adapter", -2147220729); // CCAA_E_INVALIDARG
            }

            // Same options as the caste builder so adapter XML has the same value set.
            var builder = new CCAAXmlBuilder(ProfileControllingOptions.kProfileControllingRO |
                                            ProfileControllingOptions.kProfileControllingRD |
                                            ProfileControllingOptions.kProfileControllingD,
                                            CCAAXmlBuilder.IncludedValues.kCurrent |
                                            CCAAXmlBuilder.IncludedValues.kDefault |
                                            CCAAXmlBuilder.IncludedValues.kRequested, false, true, false, false, false, false, false);

            return BuildXmlDocument(builder.BuildAdapterXmlString(adapter));
        }

        /// <summary> Builds XML for the aspect </summary>
        /// 
        /// <remarks> This queries the aspect for XML defining itself which includes
        ///           its properties, and then packages that data into a \<ccaa> element </remarks>
        /// 
        /// <param name="aspect"> The aspect to get the data from </param>
        /// 
        /// <returns> An \<ccaa> element containing the data </returns>
        /// 
        private String ListAspectAsXml(SAspect aspect)
        {
            if (null == aspect)
            {
                throw new COMException("aspect", -2147220729); // CCAA_E_INVALIDARG
            }

            // Same options as the caste builder so aspect XML has the same value set.
            var builder = new CCAAXmlBuilder(ProfileControllingOptions.kProfileControllingRO |
                                             ProfileControllingOptions.kProfileControllingRD |
                                             ProfileControllingOptions.kProfileControllingD,
                                             CCAAXmlBuilder.IncludedValues.kCurrent |
                                             CCAAXmlBuilder.IncludedValues.kDefault |
                                             CCAAXmlBuilder.IncludedValues.kRequested, false, true, false, false, false, false, false);

            return BuildXmlDocument(builder.BuildAspectXmlString(aspect));
        }

        /// <summary> Invokes the event delegates. </summary>
        /// 
        /// <param name="delegates"> The delegates </param>
        /// <param name="parameters"> The parameters passed to each delegate </param>
        ///
        private void InvokeEventDelegates(RuntimeEventDelegate delegates, Object[] parameters)
        {
            // Each subscriber is called on its own so an exception from one is logged and later
            // subscribers still run.
            Delegate[] subscribers = delegates.GetInvocationList();

            foreach (Delegate d in subscribers)
            {
                try
                {
                    d.DynamicInvoke(parameters);
                }
                catch (Exception ex)
                {
                    LogMessages.Exception(ex);
                }
            }
        }

        #endregion

        #region Private Data

        /// <summary> local variable of Com_ reference </summary>
        private ICOM Runtime_;

        private bool Connected_ = false;

        private Dictionary<String, IC4ConnectionPoint> ConnectionPoints_;

        private Dictionary<IC4ConnectionPoint, Int32> RefCount_;

        private Object SynchObject_;

        // Events Notifications
        /// <summary> Eventhandler for LanguageChangedEvent_ event subscription. </summary>
        private event RuntimeEventDelegate LanguageChangedEvent_;
        /// <summary> Eventhandler for RuntimeChangedEvent_ event subscription. </summary>
        private event RuntimeEventDelegate RuntimeChangedEvent_;
        /// <summary> Eventhandler for RuntimeUpdatedEvent_ event subscription. </summary>
        private event RuntimeEventDelegate RuntimeUpdatedEvent_;

        #endregion
    }
}
