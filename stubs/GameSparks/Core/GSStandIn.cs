// Stand-in control, not part of the GameSparks SDK: the answers the stand-in backend gives, the requests
// it received, and the messages it pushes. Tests and runs use it; the requests and messages use it to be answered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using GameSparks.Api.Messages;
using UnityEngine;

namespace GameSparks.Core
{
    public static class GSStandIn
    {
        // A request as the server received it.
        public class SentRequest
        {
            // "LogEventRequest", "DeviceAuthenticationRequest", ...
            public string RequestType { get; private set; }
            // The "eventKey" sent, or null.
            public string EventKey { get; private set; }
            // All that was sent (eventKey and attributes), after the JSON round trip: numbers are doubles.
            public GSData Data { get; private set; }

            internal SentRequest(string requestType, string eventKey, GSData data)
            {
                RequestType = requestType;
                EventKey = eventKey;
                Data = data;
            }
        }

        static readonly Dictionary<string, Func<GSData, GSData>> answers = new Dictionary<string, Func<GSData, GSData>>();
        static Dictionary<string, string> fileAnswers;

        static GSStandIn()
        {
            Sent = new List<SentRequest>();
            EngineHost.Resetting += Clear;
        }

        // The requests sent since the last Clear (or engine reset), oldest first.
        public static List<SentRequest> Sent { get; private set; }

        // key: the request type, or for a request with an event key "type.eventKey" (e.g. "LogEventRequest.CHANGECOIN",
        // "DeviceAuthenticationRequest"). The function gets the request's data (as in SentRequest.Data) and gives the
        // whole answer ({"scriptData": {...}} or {"error": {...}}). It overrides answers.json.
        public static void SetAnswer(string key, Func<GSData, GSData> answer)
        {
            answers[key] = answer;
        }

        // The request answers {"error": error}.
        public static void SetError(string key, GSData error)
        {
            SetAnswer(key, request =>
            {
                Dictionary<string, object> answer = new Dictionary<string, object>();
                answer["error"] = error;
                return new GSData(answer);
            });
        }

        // On the next frame, ScriptMessage.Listener gets a message with this extCode and data.
        public static void PushMessage(string extCode, GSData data)
        {
            Dictionary<string, object> message = new Dictionary<string, object>();
            message["extCode"] = extCode;
            message["data"] = data;
            GSData received = RoundTrip(new GSData(message));
            EngineHost.Post(() =>
            {
                if (ScriptMessage.Listener != null)
                {
                    ScriptMessage.Listener(new ScriptMessage(received));
                }
            });
        }

        // Parses a JSON object into GSData (numbers become doubles), to write answers and messages.
        public static GSData FromJson(string json)
        {
            return GSData.FromJson(json);
        }

        // Forgets the answers set in code, the requests sent, GS.Available and the listeners (GS.GameSparksAvailable,
        // ScriptMessage.Listener). Runs on EngineHost.Reset too.
        public static void Clear()
        {
            answers.Clear();
            Sent.Clear();
            GS.Clear();
            ScriptMessage.Clear();
        }

        internal static void Send(string requestType, GSData request, Action<GSObject> deliver)
        {
            GSData data = RoundTrip(request);
            string eventKey = data.GetString("eventKey");
            Sent.Add(new SentRequest(requestType, eventKey, data));

            string key = eventKey == null ? requestType : requestType + "." + eventKey;
            GSData answer;
            Func<GSData, GSData> answerFunction;
            string answerJson;
            if (answers.TryGetValue(key, out answerFunction))
            {
                answer = RoundTrip(answerFunction(data));
            }
            else if (FileAnswers().TryGetValue(key, out answerJson))
            {
                answer = GSData.FromJson(answerJson);
            }
            else
            {
                answer = GSData.FromJson("{\"error\":{\"eventKey\":\"INVALID\"}}");
            }
            if (!answer.ContainsKey("scriptData"))
            {
                answer.data["scriptData"] = new Dictionary<string, object>();
            }
            GSObject response = new GSObject(answer.data);
            EngineHost.Post(() => deliver(response));
        }

        static GSData RoundTrip(GSData value)
        {
            return GSData.FromJson(value.JSON);
        }

        static Dictionary<string, string> FileAnswers()
        {
            if (fileAnswers == null)
            {
                fileAnswers = new Dictionary<string, string>();
                string path = Path.Combine(AppContext.BaseDirectory, "stubs", "GameSparks", "answers.json");
                if (File.Exists(path))
                {
                    using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
                    {
                        foreach (JsonProperty property in document.RootElement.EnumerateObject())
                        {
                            fileAnswers[property.Name] = property.Value.GetRawText();
                        }
                    }
                }
            }
            return fileAnswers;
        }
    }
}
