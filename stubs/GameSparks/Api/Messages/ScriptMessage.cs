// Stand-in for the GameSparks SDK's GameSparks.Api.Messages.ScriptMessage (a cloud-code message; GSStandIn.PushMessage sends one).
using System;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Api.Messages
{
    public class ScriptMessage : GSMessage
    {
        static ScriptMessage()
        {
            EngineHost.Resetting += Clear;
        }

        public static Action<ScriptMessage> Listener { get; set; }

        internal ScriptMessage(GSData message) : base(message)
        {
        }

        public string ExtCode
        {
            get { return message.GetString("extCode"); }
        }

        internal static void Clear()
        {
            Listener = null;
        }
    }
}
