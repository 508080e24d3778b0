/*
 * Records who canceled a checkpoint instance and when, if known.
 */
using System;

namespace BrideLor
{
	public class CheckpointInstanceCancelerDetails
	{	
		public string FullName { get; set; }

		public DateTime? DateCanceled { get; set; }
	}
}
