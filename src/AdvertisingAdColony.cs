/*
 * A placeholder AdColony video provider that keeps the Advertising interfaces but never loads or
 * shows an ad. Initializate stores the service-level event and, when a config is given, may
 * replace the app and zone ids first. ShowVideo and FetchVideo only remember the caller's event in
 * m_event. The OnVideo and OnAdAvailabilityChange handlers report results through that stored
 * event.
 */
namespace Plugin
{
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// Unity adds an Advertising component to the same GameObject if one is missing.
	/// </summary>
	[RequireComponent(typeof(Advertising))]
	public class AdvertisingAdColony : SingletonDontDestroy<AdvertisingAdColony>, IAdvertising, IAdvertisingVideo {

		public bool actived = false;
		private bool m_available = false;
		private bool m_initializer = false;
				
		private AdvertisingEvent m_eventAdvertising;
		private AdvertisingEvent m_event;

		// Advertising Id 
		private int id = Advertising.ADCOLONY;		
		// AdvertisingAdColony
		public string AdColonyVersion = "version:1.0,store:google";
		public string AdColonyAppId   = "appxxxxxxxxxxxxxxxxx";
		public string AdColonyZoneId  = "vzxxxxxxxxxxxxxxxxxx";
		
		// ID ADVERTISING
		public int Id {
			get { return id; }
		}
				
		// Identificacion de Advertising
		public string Key {
			get { return "adcolony"; }
		}
				
		// Actived / Activa
		public bool Actived {
			get { return actived; }
			set { actived = value; }
		}
				
		/// <summary>
		/// The getter always returns true and the setter discards its value, so automatic fetching
		/// can't be turned on.
		/// </summary>
		public bool DisabledAutomaticFetchVideo {
			get { return true; }
			set {}			
		}
		
		/// <summary>
		/// Shares the actived field with Actived, so disabling video deactivates the whole
		/// provider.
		/// </summary>
		public bool EnabledVideo {
			get { return actived; }
			set { actived = value; }
		}
				
		// Initializate service 
		public void Initializate (AdvertisingEvent e, Dictionary<string, object> config) {

		    Debug.Log("AdvertisingAdColony::Initializate(config)");

			if(config != null) {
				AdColonyAppId = config.ContainsKey(string.Empty) ? config[string.Empty].ToString() : AdColonyAppId; 
				AdColonyZoneId = config.ContainsKey(string.Empty) ? config[string.Empty].ToString() : AdColonyZoneId; 
			}

			// A null config skips the overrides and keeps the inspector values.
			Initializate(e);
		}

		// Initializate service 
		public void Initializate (AdvertisingEvent e) {

			m_eventAdvertising = e;

			// When active it only logs; no SDK call is made and m_initializer stays false.
			if(actived) {
			
			    Debug.Log("AdvertisingAdColony::Initializate()");

				Debug.Log("AdvertisingAdColony DISABLED MACRO");
			}
		}

		public bool isInitializer () {
			return m_initializer;
		}

        // Show video
        public bool ShowVideo (AdvertisingEvent e = null) {

            // A null argument keeps the previously stored callback target.
            if(e != null) {
                m_event = e;
            }            

			// No video is ever shown, so callers always get false.
			return false;
		}

		// Fetch video
		public void FetchVideo (AdvertisingEvent e = null) {

            if(e != null) {
                m_event = e;
            }
		}

		// video is available
		public bool isAvailableVideo() {

			return false;
		}

		// Video finished
        #region Event Video

		public void OnVideoFinished(bool ad_shown) {
            // Sends two callbacks in order, for example ad_shown false gives Failed then Closed.
            if(m_event != null && m_event.CallbackResult != null) {
                m_event.CallbackResult(ad_shown ? new EventResult(EventTypes.Finished, this) : new EventResult(EventTypes.Failed, this));
				m_event.CallbackResult(new EventResult(EventTypes.Closed, this));
			}
		}

		public void OnVideoStarted() {
            if(m_event != null && m_event.CallbackResult != null) {
                m_event.CallbackResult(new EventResult(EventTypes.Opened, this));
			}
		}

		// Check availability changes
		public void OnAdAvailabilityChange (bool availability, string zoneId) {

			// Counts as available only for the configured zone, so a true flag from another zone
			// reports FetchFailed.
			m_available = availability && zoneId == AdColonyZoneId;
            if(m_event != null && m_event.CallbackResult != null) {
                m_event.CallbackResult(m_available ? new EventResult(EventTypes.FetchSuccess, this) : new EventResult(EventTypes.FetchFailed, this));
			}
		}
		
		#endregion
	}
}
