// Stand-in for the GameSparks client SDK: messages the server pushes. A message JSON is turned
// into a message object by the handler registered for its "@class" (".ScriptMessage"), or for
// "@class" + "_" + extCode when a typed script message registered one, and its listeners are told.
using System;
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
    public abstract class GSMessage : GSTypedResponse
    {
        public static Dictionary<string, Func<GSData, GSMessage>> handlers = new Dictionary<string, Func<GSData, GSMessage>>
        {
            { ".ScriptMessage", data => new ScriptMessage(data) }
        };

        protected GSMessage(GSData data) : base(data)
        {
        }

        public abstract void NotifyListeners();

        /// <summary>
        /// Builds the message for this JSON and notifies its listeners; false when no handler knows it.
        /// </summary>
        internal static bool Handle(GSData data)
        {
            string type = data.GetString("@class");
            string extCode = data.GetString("extCode");
            Func<GSData, GSMessage> handler;
            if (type == null)
            {
                return false;
            }
            if (extCode == null || !handlers.TryGetValue(type + "_" + extCode, out handler))
            {
                if (!handlers.TryGetValue(type, out handler))
                {
                    return false;
                }
            }
            handler(data).NotifyListeners();
            return true;
        }
    }

    public class ScriptMessage : GSMessage
    {
        public static Action<ScriptMessage> Listener;

        public ScriptMessage(GSData data) : base(data)
        {
        }

        public string ExtCode
        {
            get { return response.GetString("extCode"); }
        }

        public GSData Data
        {
            get { return response.GetGSData("data"); }
        }

        public override void NotifyListeners()
        {
            if (Listener != null)
            {
                Listener(this);
            }
        }
    }
}
