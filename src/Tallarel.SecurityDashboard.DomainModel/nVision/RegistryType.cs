namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
    /// <summary>
    /// Declaration order fixes the values 0 to 3; reordering changes stored values.
    /// </summary>
    public enum RegistryType
	{
		/// <summary> Website </summary>
		Website = 0,
		/// <summary> Application </summary>
		Application,
		/// <summary> DownloadedFile </summary>
		DownloadedFile,
		/// <summary> DataGuard </summary>
		DataGuard					
	}
}
