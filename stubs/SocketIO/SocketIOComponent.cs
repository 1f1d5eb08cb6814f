// Stand-in for the Unity socket.io asset (not its code): SocketIOComponent, SocketIOEvent and
// JSONObject, on the NuGet package SocketIOClient. Received events are queued and their callbacks
// run in the component's Update, on the frame loop, as the asset does.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using UnityEngine;

namespace SocketIO
{
    public class SocketIOComponent : MonoBehaviour
    {
        public string url = "http://localhost:3000";

        SocketIOClient.SocketIO client;
        Task sending = Task.CompletedTask;
        Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
        ConcurrentQueue<Action> received = new ConcurrentQueue<Action>();

        void Start()
        {
            client = new SocketIOClient.SocketIO(new Uri(url), new SocketIOClient.SocketIOOptions { Reconnection = false });
            client.OnAny((name, context) =>
            {
                JSONObject data;
                try
                {
                    data = new JSONObject(context.GetValue<JsonNode>(0));
                }
                catch (Exception)
                {
                    data = null;
                }
                received.Enqueue(() => Dispatch(new SocketIOEvent(name, data)));
                return Task.CompletedTask;
            });
            string address = url;
            sending = client.ConnectAsync().ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    received.Enqueue(() => Debug.LogError("SocketIO: could not connect to " + address + ": " + t.Exception.GetBaseException().Message));
                }
            });
        }

        void Update()
        {
            while (received.TryDequeue(out Action action))
            {
                action();
            }
        }

        void OnDestroy()
        {
            client?.Dispose();
        }

        void Dispatch(SocketIOEvent e)
        {
            if (!handlers.TryGetValue(e.name, out List<Action<SocketIOEvent>> callbacks))
            {
                return;
            }
            foreach (Action<SocketIOEvent> callback in callbacks.ToArray())
            {
                try
                {
                    callback(e);
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }

        public void On(string ev, Action<SocketIOEvent> callback)
        {
            if (!handlers.ContainsKey(ev))
            {
                handlers[ev] = new List<Action<SocketIOEvent>>();
            }
            handlers[ev].Add(callback);
        }

        public void Emit(string ev)
        {
            Send(() => client.EmitAsync(ev));
        }

        public void Emit(string ev, JSONObject data)
        {
            Send(() => client.EmitAsync(ev, new object[] { data.node }));
        }

        /// <summary>
        /// Sends in the order of the calls, once connected; nothing is sent without a connection.
        /// </summary>
        void Send(Func<Task> emit)
        {
            sending = sending.ContinueWith(_ => client.Connected ? emit() : Task.CompletedTask).Unwrap();
        }
    }

    public class SocketIOEvent
    {
        public string name;
        public JSONObject data;

        public SocketIOEvent(string name, JSONObject data)
        {
            this.name = name;
            this.data = data;
        }
    }

    /// <summary>
    /// A JSON value, on System.Text.Json. ToString gives JSON text, so strings keep their quotes.
    /// </summary>
    public class JSONObject
    {
        internal readonly JsonNode node;

        public JSONObject(Dictionary<string, string> dictionary)
        {
            var json = new JsonObject();
            foreach (KeyValuePair<string, string> pair in dictionary)
            {
                json[pair.Key] = pair.Value;
            }
            node = json;
        }

        public JSONObject(string json)
        {
            node = JsonNode.Parse(json);
        }

        internal JSONObject(JsonNode node)
        {
            this.node = node;
        }

        /// <summary>
        /// Null for a missing field.
        /// </summary>
        public JSONObject this[string key]
        {
            get { return node is JsonObject json && json.TryGetPropertyValue(key, out JsonNode value) ? new JSONObject(value) : null; }
        }

        /// <summary>
        /// The number, or 0 for anything else.
        /// </summary>
        public float f
        {
            get { return node is JsonValue value && value.TryGetValue(out double number) ? (float)number : 0; }
        }

        public override string ToString()
        {
            return node == null ? "null" : node.ToJsonString();
        }
    }
}
