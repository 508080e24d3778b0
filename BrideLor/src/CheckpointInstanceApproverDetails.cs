/*
 * Describes one approver of a checkpoint instance. It turns the nullable Approved flag into a
 * three-way state and formats the decision date.
 */
using System;
using System.Globalization;

namespace BrideLor
{
	public class CheckpointInstanceApproverDetails
	{
		private readonly CultureInfo _culture = new CultureInfo(BrideLorMainApp.Language);
		public string FullName { get; set; }

		public string RoleName { get; set; }

		public DateTime? DateApprovedOrDenied { get; set; }
		/// <summary>
		/// A null date converts to DateTime.MinValue, so this formats that value instead of
		/// returning null.
		/// </summary>
		public string DisplayDateApprovedOrDenied => Convert.ToDateTime(DateApprovedOrDenied).ToString("g", _culture);

		public bool? Approved { get; set; }

		public ApprovedType ApprovedState
		{
			get
			{
				if (Approved != null)
				{
					return Approved == true ? ApprovedType.Approved : ApprovedType.Denied;
				}

				return ApprovedType.Waiting;
			}
		}

		public int SortOrder { get; set; }

		public DateTime? ReassignedDate { get; set; }
	}
}
