/*
 * Echoes text back to the single registered callback after a half-second delay; attaching a new
 * callback replaces the previous one.
 */
using System;
using System.Threading.Tasks;

namespace BrideLor
{
	public class RepeatBotService
	{
		Action<string> onReceiveMessage;

		internal void AttachOnReceiveMessage(Action<string> onMessageReceived)
		{
			this.onReceiveMessage = onMessageReceived;
		}

		internal void SendToBot(string text)
		{
			Task.Delay(500).ContinueWith(t =>
			{
				this.onReceiveMessage?.Invoke(text);
			});
		}
	}
}
