namespace Plugin
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using GoogleMobileAds.Api;
	using GoogleMobileAds.Common;
#if (ADMOBILE || ADMOBILE_EDITOR)
	using GoogleMobileAds;
#endif

	[RequireComponent(typeof(Advertising))]
	public class AdvertisingAdMobile : SingletonDontDestroy<AdvertisingAdMobile>, IAdvertising, IAdvertisingBanner, IAdvertisingInterstitial, IAdvertisingVideo {

		[Header("Configuration Advertising AdMobile:")]

		public bool actived = false;
		public bool disabledAutomaticFetchInterstitial = false;
		public bool disabledAutomaticFetchBanner = false;
		public bool disabledOverlapBanner = false;
        public BannerPosition positionBanner = BannerPosition.Top;

        [Header("Show:")]
		public bool showBannerInStart = true;

		[Header("Configuration Advertising Enabled:")]		        
        [Space(10)]
        public bool enabledInterstitial = false;
		public bool enabledBanner = false;
        public bool enabledVideo = false;
		public bool disabledAutomaticFetchVideo = false;

        [Space(10)]
        [Header("Configuration Test Device:")]		
        public bool AdMobileEnabledTestDevice = false;
        public string[] AdMobileTestDevices;

		// Configuration Advertising AdMobile
		public string AdMobileBannerId   	= "ca-app-pub-xxxxxxxxxxxxxxxx/hhhhhhhhhh";
        public string AdMobileInterstitialId = "ca-app-pub-xxxxxxxxxxxxxxxx/hhhhhhhhhh";
        public string AdMobileVideoId   	= "ca-app-pub-xxxxxxxxxxxxxxxx/hhhhhhhhhh";
        protected AdSize sizeBanner = AdSize.Banner;

		// AdMobile - Status Show
		private bool m_finished = false;
		private bool m_initializer = false;
				
		// AdMobile - Configuration
		private AdvertisingEvent m_eventAdvertising;
        private AdvertisingEvent m_eventInterstitial;
        private AdvertisingEvent m_eventVideo;
		private AdvertisingEvent m_eventBanner;
		private bool m_availableBanner = false;
		private bool m_showBanner = false;
		
		// AdMobile Instances
		private BannerView m_banner = null;
		private InterstitialAd m_interstitial = null;
		private RewardBasedVideoAd m_video = null;
        private AdRequest.Builder m_adMobileBuilder = null;
        private AdRequest.Builder m_adMobileBuilderVideo = null;	

		// Advertising Id 
		private int id =  Advertising.ADMOBILE;
		
		// ID ADVERTISING
		public int Id {
			get { return id; }
		}
				
		// Identificacion de Advertising
		public string Key {
			get { return "Admob"; }
		}
				
		// Actived / Activa
		public bool Actived {
			get { return actived; }
			set { actived = value; }
		}
		public bool DisabledAutomaticFetchInterstitial {
			get { return disabledAutomaticFetchInterstitial; }
			set { disabledAutomaticFetchInterstitial = value; }
		}
		
		public bool DisabledAutomaticFetchBanner {
			get { return disabledAutomaticFetchBanner; }
			set { disabledAutomaticFetchBanner = value; }
		}

		public bool DisabledOverlapBanner {
			get { return disabledOverlapBanner; }
			set { disabledOverlapBanner = value; updateOverlap(); }
		}
		
		public bool EnabledInterstitial {
			get { return enabledInterstitial; }
			set { 
				enabledInterstitial = value;
				if(actived && enabledInterstitial && m_initializer && m_interstitial == null) {
					InitializateInterestinal();
				}
			}
		}
		public bool EnabledBanner {
			get { return enabledBanner; }
			set { enabledBanner = value; }
		}
		public bool EnabledVideo {
			get { return enabledVideo; }
			set { enabledVideo = value; }
		}

		public bool DisabledAutomaticFetchVideo {
			get { return disabledAutomaticFetchVideo; }
			set { disabledAutomaticFetchVideo = value; }
		}
		
		// Initializate service 
		public void Initializate (AdvertisingEvent e, Dictionary<string, object> config) {

		    Debug.Log("AdvertisingAdMobile::Initializate(config)");
			if(config != null) {
				AdMobileBannerId  			= config.ContainsKey("banner") 			   ? config["banner"].ToString() 			  		: AdMobileBannerId;
                AdMobileInterstitialId 		= config.ContainsKey("Interstitial") 	   ? config["Interstitial"].ToString() 			: AdMobileInterstitialId; 
                AdMobileVideoId 	= config.ContainsKey("interRecompensado") ? config["interRecompensado"].ToString() 	: AdMobileVideoId; 
			}

			Initializate(e);
		}

		// Initializate service 
		public void Initializate (AdvertisingEvent e) {
		
			m_eventAdvertising = e;

			if(actived) {
			
			    Debug.Log("AdvertisingAdMobile::Initializate()");

                // MOVIL
                m_adMobileBuilder = new AdRequest.Builder();
                m_adMobileBuilderVideo = new AdRequest.Builder();

				// AdMobile - Test Devices
				if(AdMobileEnabledTestDevice) {
					m_adMobileBuilder.AddTestDevice(AdRequest.TestDeviceSimulator);                    
                    m_adMobileBuilderVideo.AddTestDevice(AdRequest.TestDeviceSimulator);                    
					foreach (var testDevice in AdMobileTestDevices) {
						m_adMobileBuilder.AddTestDevice(testDevice);
                        m_adMobileBuilderVideo.AddTestDevice(testDevice);
					}
				}

				m_initializer = true;
				if(enabledInterstitial) {
					InitializateInterestinal();
				}
				if (enabledVideo)
				{
					InitializateVideo();
				}
				if(enabledBanner) {
					automaticShowBanner();
				}
			}
		}

		// InitializateInterestinal
		protected void InitializateInterestinal () {
		#if (ADMOBILE || ADMOBILE_EDITOR)
			m_interstitial = new InterstitialAd(AdMobileInterstitialId);

			m_interstitial.OnAdOpening += AdOpenedInterstitial;						
            m_interstitial.OnAdFailedToLoad += AdFailedToLoadInterstitial;
			m_interstitial.OnAdLoaded += AdLoadedInterstitial;
			m_interstitial.OnAdClosed += AdClosedInterstitial;
			m_interstitial.OnAdLeavingApplication += AdLeftApplicationInterstitial;
			if(!disabledAutomaticFetchInterstitial) {
				FetchInterstitial();			
			}
			#endif
        }
        protected void InitializateVideo()
        {
#if (ADMOBILE || ADMOBILE_EDITOR)
			m_video = RewardBasedVideoAd.Instance;
			m_video.OnAdOpening += AdOpenedVideo;
			m_video.OnAdFailedToLoad += AdFailedToLoadVideo;
			m_video.OnAdLoaded += AdLoadedVideo;
			m_video.OnAdClosed += AdClosedVideo;
			m_video.OnAdStarted += AdStartVideo;
			m_video.OnAdRewarded += RewardeVideo;
			m_video.OnAdLeavingApplication += AdLeftApplicationVideo;
            if (!disabledAutomaticFetchVideo)
            {
                FetchVideo(null);
            }
#endif
        }

		// isInitializer
		public bool isInitializer () {
			return m_initializer;
		}


		// ShowInterstitialWait
		// Descripcion: Muestra el interstitial cuando se cargue
        public IEnumerator ShowInterstitialWait () {   
                 

            Debug.Log("ShowInterstitialWai.....................t");
            while(!isAvailableInterstitial()){	                
                yield return new WaitForSeconds(0.5f);
            }

            Debug.Log("ShowInterstitialWait Iniciliazo.................. ");

            yield return new WaitForSeconds(2f);
            
            yield return new WaitForSeconds(0.5f);

            ShowInterstitial();

            Debug.Log("ShowInterstitialWait SHOW.................. ");
        }


        // ShowBannerlWait
        // Descripcion: Muestra el banner cuando se cargue
        public IEnumerator ShowBannerlWait () {   
                 
        
            Debug.Log("ShowBannerlWait.....................t");
            while(!isAvailableBanner()){	                
                yield return new WaitForSeconds(0.5f);
            }

            Debug.Log("ShowBannerlWait Iniciliazo.................. ");

            yield return new WaitForSeconds(2f);
            
            yield return new WaitForSeconds(0.5f);

            ShowBanner();

            Debug.Log("ShowBannerlWait SHOW.................. ");
        }


		#region Intestitial

        // Do Show
        public bool ShowInterstitial (AdvertisingEvent e = null) {	

            if(e != null) {
                m_eventInterstitial = e;
            }

            if(isAvailableInterstitial()) {
                m_interstitial.Show();
                return true;
            }
            else {              
                if(m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null) {
                    m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Failed, this));
                }
            }
            return false;
		}

		// Do FetchInterstitial
		public void FetchInterstitial (AdvertisingEvent e = null) {

            if(e != null) {
                m_eventInterstitial = e;
            }

            // Service User Request	
            if(!isAvailableInterstitial()) {
				#if (ADMOBILE || ADMOBILE_EDITOR)
                if(m_interstitial != null) {
                    m_interstitial.LoadAd(m_adMobileBuilder.Build());
                }
				#endif
            }
            else if(m_initializer)  {
                if(m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null) {
                    m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
                }
            }
		}

        // isAvailableInterstitial
        public bool isAvailableInterstitial() {
            return m_initializer && m_interstitial != null && m_interstitial.IsLoaded();            
        }

		#endregion

		#region Banner
		
		// Do ConfigurateBanner
        public bool ConfigurateBanner (AdvertisingEvent e = null) {

			try {

                if(e != null) {      
                    m_eventBanner = e;
                }

						#if (ADMOBILE || ADMOBILE_EDITOR)

				// Duplique ?
				if (m_banner != null) {
					if(m_showBanner) {
						m_banner.Hide();	
					}
					m_banner.Destroy();
				}
				
				// Overlap position size ?
				m_showBanner = false;
				m_availableBanner = false;
				updateOverlap();
				
				// Configure Banner Vars
				m_banner = new BannerView(AdMobileBannerId, sizeBanner, (AdPosition) positionBanner);
			
	            // Called when the ad is clicked.	  
	            m_banner.OnAdOpening += AdOpenedBanner;

	            // Called when an ad request failed to load
	            m_banner.OnAdFailedToLoad += AdFailedToLoadBanner;

	            // Called when an ad request has successfully loaded.
	            m_banner.OnAdLoaded += AdLoadedBanner;

	            // Called when the user returned from the app after an ad click.
	            m_banner.OnAdClosed += AdClosedBanner;

	            // Called when the ad click caused the user to leave the application.
	            m_banner.OnAdLeavingApplication += AdLeftApplicationBanner;

	            // Hide Banner
	            m_banner.Hide();

                if(!disabledAutomaticFetchBanner) {
                    FetchBanner();
                }
				#endif

				return true;
			}
			catch (System.Exception ex) {
				Debug.Log("AdvertisingAdMobile::ConfigurateBanner() > " + ex.Message);
			}

			// Faital Error :(
			if (m_banner != null) {
				m_banner.Destroy();
			}
			m_banner = null;
			return false;
		}

		// check ConfigurateBanner
		public bool isConfigurateBanner () {
			return m_banner != null;
		}

		// Update Overlap
        private void updateOverlap() {
	        if (m_showBanner) {

                if (!disabledOverlapBanner) {                    
	                return;
                }
	            switch (positionBanner) {
	                case BannerPosition.Bottom:
	                case BannerPosition.BottomLeft:
	                case BannerPosition.BottomRight:
	                    break;
	                case BannerPosition.Top:
	                case BannerPosition.TopLeft:
	                case BannerPosition.TopRight:
	                    break;
	            }
            } else {
	            switch (positionBanner) {
	                case BannerPosition.Bottom:
	                case BannerPosition.BottomLeft:
	                case BannerPosition.BottomRight:
	                    break;
	                case BannerPosition.Top:
	                case BannerPosition.TopLeft:
	                case BannerPosition.TopRight:
	                    break;
	            }
			}
		}

		// ShowBanner
		public bool ShowBanner () {	

			if(m_banner != null && !m_showBanner && isAvailableBanner()) {
				#if (ADMOBILE || ADMOBILE_EDITOR)
				m_banner.Show();
				m_showBanner = true;
				updateOverlap();
				#endif
				return true;
			}

			m_showBanner = m_showBanner && m_banner != null;
			return false;
		}

        // HideBanner
        public void HideBanner () {             

			if(m_banner != null && m_showBanner) {
				#if (ADMOBILE || ADMOBILE_EDITOR)
				m_banner.Hide();
				m_showBanner = false;
				updateOverlap();
				#endif
			}
        }
        
        // ShowBanner is Banner Show
        public bool isShowBanner () {          
			return (m_banner != null && m_showBanner && m_availableBanner);
        }

        // FetchBanner
		public void FetchBanner() {
			if(m_banner != null) {
                if(!isAvailableBanner()) { 
					#if (ADMOBILE || ADMOBILE_EDITOR)                 	           
                	m_banner.LoadAd(m_adMobileBuilder.Build());				
					#endif
                }
                else if(m_eventBanner != null && m_eventBanner.CallbackResult != null) {
                    m_eventBanner.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
                }
			}
		}
		
		// isAvailableBanner
		public bool isAvailableBanner() {
			return m_banner != null && m_availableBanner;
		}
        
		public int getHeightBanner () {
            if (sizeBanner.IsSmartBanner) {
                float h = Screen.height;
                float w = Screen.width;

                float height = (h <= 400) ? (32f) : ((h <= 720) ? (50f) : (90f));

                if ((h / w) <= 0.65f) {
                    height *= 0.64f;
                }
                return (int) height;
#if (ADMOBILE || ADMOBILE_EDITOR)
            } else if (m_banner != null) {
                return sizeBanner.Height;
#endif
            }
            return 0;
		}
		#endregion
	
		#region Event Intestitial
		
		// event Interestinial
        protected void AdOpenedInterstitial(object sender, System.EventArgs args) {

            Debug.Log("AdvertisingAdMobile::Interstitial::AdOpened() > event received");

            if(m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null) {
            	m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Opened, this));
            }
        }
		
		protected void AdLoadedInterstitial(object sender, System.EventArgs args) {

			Debug.Log("AdvertisingAdMobile::Interstitial::AdLoaded() >  event received");

            if(m_eventAdvertising != null && m_eventAdvertising.CallbackResult != null) {
				m_eventAdvertising.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			}
								
	        if(m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null) {
	            m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			}
		}
		
		protected void AdFailedToLoadInterstitial(object sender, AdFailedToLoadEventArgs args) {

			Debug.Log("AdvertisingAdMobile::Interstitial::AdFailedToLoad() > event received");

            if(m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null) {
                m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchFailed, this));
			}

			if(!disabledAutomaticFetchInterstitial) {
				FetchInterstitial();
			}
		}

		protected void AdClosedInterstitial(object sender, System.EventArgs args) {

			Debug.Log("AdvertisingAdMobile::Interstitial::AdClosed() > event received");
			if(!disabledAutomaticFetchInterstitial) {
				FetchInterstitial();
			}
			
			if(m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null) {
				if(!m_finished) {
					m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Skipped, this));
				}
				m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Closed, this));
			}
			m_finished = false;
		}

		protected void AdLeftApplicationInterstitial(object sender, System.EventArgs args) {


            Debug.Log("AdvertisingAdMobile::Interstitial::AdLeftApplication() > event received");

			if(!disabledAutomaticFetchInterstitial) {
				FetchInterstitial();
			}

            if(m_eventInterstitial != null && m_eventInterstitial.CallbackResult != null) {            	
				m_finished = true;
				m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Finished, this));
			}
		}

		#endregion
		#region Event Video
		
		// event Interestinial
		protected void AdOpenedVideo(object sender, System.EventArgs args)
		{

			Debug.Log("AdvertisingAdMobile::Interstitial::AdOpened() > event received");

			if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
			{
				m_eventVideo.CallbackResult(new EventResult(EventTypes.Opened, this));
			}
		}

		protected void AdLoadedVideo(object sender, System.EventArgs args)
		{

			Debug.Log("AdvertisingAdMobile::Video::AdLoaded() >  event received");

			if (m_eventAdvertising != null && m_eventAdvertising.CallbackResult != null)
			{
				m_eventAdvertising.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			}

			if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
			{
				m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			}
		}

		protected void AdFailedToLoadVideo(object sender, AdFailedToLoadEventArgs args)
		{

			Debug.Log("AdvertisingAdMobile::Video::AdFailedToLoad() > event received : "+args.Message);

			if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
			{
				m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchFailed, this));
			}
		}

		protected void AdClosedVideo(object sender, System.EventArgs args)
		{

			Debug.Log("AdvertisingAdMobile::Video::AdClosed() > event received");
			if (!disabledAutomaticFetchVideo)
			{
				FetchVideo(null);
			}

			if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
			{
				if (!m_finished)
				{
					m_eventVideo.CallbackResult(new EventResult(EventTypes.Skipped, this));
				}
				m_eventVideo.CallbackResult(new EventResult(EventTypes.Closed, this));
			}
			m_finished = false;
		}

		protected void AdLeftApplicationVideo(object sender, System.EventArgs args)
		{


			Debug.Log("AdvertisingAdMobile::Video::AdLeftApplication() > event received");

			if (!disabledAutomaticFetchVideo)
			{
				FetchVideo(null);
			}

			if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
			{
				m_finished = true;
				m_eventVideo.CallbackResult(new EventResult(EventTypes.Finished, this));
			}
		}

		protected void AdStartVideo(object sender, System.EventArgs args)
		{
			Debug.Log("AdvertisingAdMobile::Interstitial::AdStartVideo() > event received");

			if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
			{
				m_eventVideo.CallbackResult(new EventResult(EventTypes.Opened, this));
			}
		}

		public void RewardeVideo(object sender, Reward args) {
			if (!disabledAutomaticFetchVideo)
			{
				FetchVideo(null);
			}

			Debug.Log("AdvertisingAdMobile::Interstitial::RewardeVideo() > event received");

			if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
			{
				m_finished = true;
				m_eventVideo.CallbackResult(new EventResult(EventTypes.Finished, this));
			}
		}

		#endregion

		#region Event Banner
		
		// Ad is clicked
		protected void AdOpenedBanner(object sender, System.EventArgs args) {

	        if(m_eventBanner != null && m_eventBanner.CallbackResult != null) {            	
				m_eventBanner.CallbackResult(new EventResult(EventTypes.Opened, this));
			}
		}
		
		// Ad is loaded
		protected void AdLoadedBanner(object sender, System.EventArgs args) {

			m_availableBanner = true;

	        if(m_eventBanner != null && m_eventBanner.CallbackResult != null) {
	            m_eventBanner.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			}
		}

		// Ad is failed
		protected void AdFailedToLoadBanner(object sender, AdFailedToLoadEventArgs args) {
			
			m_availableBanner = false;

            if(m_eventBanner != null && m_eventBanner.CallbackResult != null) {
                m_eventBanner.CallbackResult(new EventResult(EventTypes.FetchFailed, this));
			}
		}
		
		// Ad is closed
		protected void AdClosedBanner(object sender, System.EventArgs args) {

			if(m_eventBanner != null && m_eventBanner.CallbackResult != null) {            	
				m_eventBanner.CallbackResult(new EventResult(EventTypes.Closed, this));
			}
		}
		
		// Ad leaving application
		protected void AdLeftApplicationBanner(object sender, System.EventArgs args) {

			if(m_eventBanner != null && m_eventBanner.CallbackResult != null) {            	
				m_eventBanner.CallbackResult(new EventResult(EventTypes.Finished, this));
			}
		}

		// automaticShowBanner
		private void automaticShowBanner() {		
			if(!ConfigurateBanner(showBannerInStart ? EventBanners : null)) {
				Debug.Log("Error Configurate Banner AdMobile");
			}else{
				Debug.Log("Configurado Banner AdMobile");
			}
		}
				
		// Event Banner auxiliar
		private AdvertisingEvent EventBanners = new AdvertisingEvent() { CallbackResult = delegate (EventResult e) {
            if(e.EventType == EventTypes.FetchSuccess) {
				if(!SingletonDontDestroy<Advertising>.Instance.isShowBanner(Advertising.ADMOBILE)) {
                    SingletonDontDestroy<Advertising>.Instance.ShowBanner(Advertising.ADMOBILE);
				}
            } 
		}};
		#endregion


        #region video
        public bool ShowVideo(AdvertisingEvent e)
        {

            if (e != null)
            {
                m_eventVideo = e;
            }

            if (isAvailableVideo())
            {
                m_video.Show();
                return true;
            }
            else
            {
                if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
                {
                    m_eventVideo.CallbackResult(new EventResult(EventTypes.Failed, this));
                }
            }
            return false;
        }


        public void FetchVideo(AdvertisingEvent e)
        {
			Debug.Log("AdvertisingAdMobile::FetchVideo()");

            if (e != null)
            {
                m_eventVideo = e;
            }

            // Service User Request	
            if (!isAvailableVideo())
            {
                Debug.Log("LoadAd AdMobileVideoId: " + AdMobileVideoId);
		#if (ADMOBILE || ADMOBILE_EDITOR)

                if (m_video != null)
                {
                    m_video.LoadAd(m_adMobileBuilderVideo.Build(),AdMobileVideoId);
                }
#endif
			}
            else if (m_initializer)
            {
                if (m_eventVideo != null && m_eventVideo.CallbackResult != null)
                {
                    m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
                }
            }

        }

        public bool isAvailableVideo()
        {
            return m_initializer && m_video != null && m_video.IsLoaded();
        }
        #endregion
    }
}
