/*
 * Packs a nullable employee uid and client id into a Guid, returning Guid.Empty when either value
 * is missing.
 */
using System;

namespace BrideLor
{
	public static class EmployeeGuidHelper
	{
		public static Guid NewGuid(long? uid, int? clientId)
		{
			if (uid == null || clientId == null)
			{
				return Guid.Empty;
			}
			var bytes = new byte[16];
			BitConverter.GetBytes(uid.Value).CopyTo(bytes, 0);
			// The uid fills bytes 0–7 and the client id bytes 12–15, so bytes 8–11 stay zero.
			BitConverter.GetBytes(clientId.Value).CopyTo(bytes, 12);
			return new Guid(bytes);
		}
	}
}
