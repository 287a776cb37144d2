/*
 * Maps a server script message to a typed object. The static constructor registers Create in
 * GSMessage.handlers, and NotifyListeners passes each instance to Listener when one is set.
 */
namespace GameSparks.Api.Messages
{
	using System;
	using GameSparks.Core;

	public class ScriptMessage_chat_message : ScriptMessage
	{
		/// <summary>
		/// Hides the base Listener, so only handlers assigned here receive chat messages of this
		/// type.
		/// </summary>
		public new static Action<ScriptMessage_chat_message> Listener;
		
		public ScriptMessage_chat_message (GSData data) : base (data) {}
		
		static ScriptMessage_chat_message()
		{
			GSMessage.handlers.Add(".ScriptMessage_chat_message", Create);
		}

		private static ScriptMessage_chat_message Create(GSData data)
		{
			var result = new ScriptMessage_chat_message(data);
			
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
