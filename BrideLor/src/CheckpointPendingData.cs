using System;

namespace BrideLor
{

	/// <summary>
	/// Information on a change pending as a result of one or more checkpoint approval changes
	/// </summary>
	public class CheckpointPendingData
	{
		public Guid PendingDataUid { get; set; }

		/// <summary>
		/// Stored as a byte, so key type values range from 0 to 255.
		/// </summary>
		public byte PendingDataKeyType { get; set; }

		public Guid PendingDataKeyValue { get; set; }

		/// <summary>
		/// Values stay strings whatever PropertyType says. The Friendly pair is stored separately
		/// and is not derived from these.
		/// </summary>
		public string OldValue { get; set; }

		public string NewValue { get; set; }

		public string FriendlyName { get; set; }

		public string PropertyName { get; set; }

		public string PropertyType { get; set; }

		public string FriendlyOldValue { get; set; }

		public string FriendlyNewValue { get; set; }

		public bool IsMasked { get; set; }

		public int Index { get; set; }
	}
}
