namespace BrideLor.APIs
{
    public class ExchangeTokenRequestModel
	{
		/// <summary>
		/// AppVersion is taken from BrideLorMainApp when the model is constructed.
		/// </summary>
		public ExchangeTokenRequestModel(int clientid, long employeeUid, string refreshtoken)
		{
			TargetClientId = clientid;
			RefreshToken = refreshtoken;
			EmployeeUid = employeeUid;
            AppVersion = BrideLorMainApp.AppVersion;
		}

		public int TargetClientId { get; set; }

		public string RefreshToken { get; }

		public string AppVersion { get; }
		public long EmployeeUid { get; set; }
	}
}
