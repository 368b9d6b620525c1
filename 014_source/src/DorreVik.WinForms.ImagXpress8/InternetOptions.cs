namespace DorreVik.WinForms.ImagXpress8
{
	// InternetOptions class

	using System;
	using System.Net;

	/// <summary>
	/// The InternetOptions class is a fundamental class that provides a property
	/// interface to specific options/properties used for internet access
	/// </summary>
    public class InternetOptions
    {
		// default ctor
        /// <exclude />
        public InternetOptions()
		{
            // FillData overwrites the proxy, user name and password set by InitializeData, so only
            // the FtpMode default survives from it.
            InitializeData();
            FillData();
		}

        private void InitializeData()
        {
			_data.ftpMode = FtpMode.Active;
			_data.proxyServer = string.Empty;
			_data.userName = string.Empty;
			_data.password = string.Empty;
		}
		// refresh the internal type (Type we use to communicate with the native dll)
        internal void Update()
        {
           // The getters hand out the live WebProxy and NetworkCredential. Changes made to them in
           // place are not seen until Update runs FillData again.
           FillData();
        }

        private void FillData()
        {
			Uri address = _proxySettings != null ? _proxySettings.Address : null;
			if (address != null) 
			{
				// Authority is host plus port, with the port omitted when it is the scheme
				// default; scheme and path are dropped.
				_data.proxyServer = address.Authority;
			}
			else 
			{
				_data.proxyServer = string.Empty;
			}

			// A null credential or proxy is accepted and becomes empty strings.
			if (_networkCredentials != null) 
			{
				_data.userName = _networkCredentials.UserName;
				_data.password = _networkCredentials.Password;
			}
			else 
			{
				_data.userName = string.Empty;
				_data.password = string.Empty;
			}
		}

		internal InternetOptionsData Data { get { return _data; } }

		internal InternetOptionsData _data = new InternetOptionsData();
		private NetworkCredential _networkCredentials = new NetworkCredential();
        private WebProxy _proxySettings = new WebProxy();

		/// <summary>
		/// FtpMode
		/// </summary>
		public FtpMode FtpMode
		{
			get 
			{
				return(_data.ftpMode);
			}
			set 
			{
				_data.ftpMode = value;
			}
		}

		/// <summary>
		/// ProxySettings
		/// </summary>
		public WebProxy ProxySettings 
		{
			get 
			{
				return _proxySettings;
			}
			set 
			{
				_proxySettings = value;
				FillData();
			}
		}

		/// <summary>
		/// NetworkCredentials
		/// </summary>
		public NetworkCredential NetworkCredentials 
		{
			get 
			{
				return _networkCredentials;
			}
			set 
			{
				_networkCredentials = value;
				FillData();
			}
		}
	}
}
