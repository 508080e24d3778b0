/*
 * Holds metadata for one document: storage ids, display name, file name, created and updated
 * dates, and a sort key. A document can point to a FileStoreDocument that holds its file store ids
 * and URLs.
 */
using System;

namespace BrideLor
{
	public class Document
	{
		public string PerformDocumentId { get; set; }

		public string DocumentStorageId { get; set; }

		public string Name { get; set; }

		public string FileName { get; set; }

		public DateTime? DateCreated { get; set; }

		public DateTime? DateUpdated { get; set; }

		/// <summary>
		/// Shows the updated date if one is set, otherwise the created date, in the current
		/// culture's short date format. When both dates are null, DateCreated.Value throws.
		/// </summary>
		public string FormattedCreatedUpdatedDate
		{
			get
			{
				return DateUpdated == null ? DateCreated.Value.ToShortDateString() : DateUpdated.Value.ToShortDateString();
			}
		}

		public string DocumentTypeSort { get; set; }

		public bool IsFileStoreDocument { get; set; }

		public FileStoreDocument FileStoreDocument { get; set; }
	}

	public class FileStoreDocument
	{
		public string FileStoreFileId { get; set; }

		public string FileStoreDocumentId { get; set; }

		public string FileStoreDetailsUrl { get; set; }

		public string FileStoreDownloadUrl { get; set; }
	}
}
