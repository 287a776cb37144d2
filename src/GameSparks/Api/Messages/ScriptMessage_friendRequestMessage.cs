/*
 * Maps a server script message to a typed object. The static constructor registers Create under
 * its key in GSMessage.handlers, and NotifyListeners hands each instance to Listener when one is
 * set.
 */
namespace GameSparks.Api.Messages
{
	using System;
	using GameSparks.Core;

	public class ScriptMessage_friendRequestMessage : ScriptMessage
	{
		/// <summary>
		/// Hides the base Listener, so only handlers assigned to this field receive friend request
		/// messages.
		/// </summary>
		public new static Action<ScriptMessage_friendRequestMessage> Listener;
		
		public ScriptMessage_friendRequestMessage (GSData data) : base (data) {}
		
		static ScriptMessage_friendRequestMessage()
		{
			GSMessage.handlers.Add(".ScriptMessage_friendRequestMessage", Create);
		}

		private static ScriptMessage_friendRequestMessage Create(GSData data)
		{
			var result = new ScriptMessage_friendRequestMessage(data);
			
			return result;
		}
		
		public override void NotifyListeners()
		{
			if (Listener != null) {
				Listener(this);
			}
		}
	}
}
