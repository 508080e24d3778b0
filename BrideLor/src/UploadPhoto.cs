/*
 * Defines the request and response shapes for a photo upload. The request names the file and the
 * client, company and employee it belongs to.
 */
using Newtonsoft.Json;

namespace BrideLor
{
	public class UploadPhotoRequestModel
	{
		public string FileName { get; set; }

		public int ClientId { get; set; }

		public int CompanyId { get; set; }

		public long EmployeeUId { get; set; }

		public string File { get; set; }
	}

	/// <summary>
	/// Returns the new file's ids, version and URLs. Several of these names match properties on
	/// Document and FileStoreDocument.
	/// </summary>
	public class UploadPhotoResponseModel
	{
		public string FileStoreDocumentId { get; set; }

		public string PerformDocumentId { get; set; }

		public string FileStorePhysicalFileId { get; set; }

		public string FileStoreFileId { get; set; }

		public int FileStoreVersion { get; set; }

		public string FileStoreDetailsUrl { get; set; }

		public string FileStoreDownloadUrl { get; set; }
	}
}
