// Stand-in for the Unity engine's WWW: a real HTTP GET, or POST with a body, over HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly object gate = new object();
        static int inFlight;
        readonly Task<byte[]> request;
        string failure;
        Dictionary<string, string> headersReceived;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            lock (gate)
            {
                inFlight++;
            }
            request = Send(url, postData, headers);
            request.ContinueWith(done =>
            {
                lock (gate)
                {
                    inFlight--;
                    System.Threading.Monitor.PulseAll(gate);
                }
            });
        }

        /// <summary>
        /// Waits up to the given time for the requests in flight to end, so that a run takes the
        /// same frames however fast the network answers.
        /// </summary>
        internal static void WaitForRequests(int milliseconds)
        {
            lock (gate)
            {
                if (inFlight > 0)
                {
                    // Unity's WWW has no such wait. Here the thread blocks until the next request
                    // to end pulses the gate, or until the time runs out. With several requests in
                    // flight, it can return while others are still running.
                    System.Threading.Monitor.Wait(gate, milliseconds);
                }
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        /// <summary>
        /// Null when the request succeeded; the failure's text otherwise.
        /// </summary>
        public string error
        {
            get { return isDone ? failure : null; }
        }

        public byte[] bytes
        {
            get { return isDone && failure == null ? request.Result : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        /// <summary>
        /// The answer's headers and content headers by name (any case); empty until an answer came.
        /// </summary>
        public Dictionary<string, string> responseHeaders
        {
            get { return isDone && headersReceived != null ? headersReceived : new Dictionary<string, string>(); }
        }

        async Task<byte[]> Send(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                HttpRequestMessage message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address);
                if (postData != null)
                {
                    message.Content = new ByteArrayContent(postData);
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> header in headers)
                    {
                        if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                        {
                            message.Content.Headers.Remove(header.Key);
                            message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                }
                using (HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    Dictionary<string, string> received = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers)
                    {
                        received[header.Key] = string.Join(", ", header.Value);
                    }
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Content.Headers)
                    {
                        received[header.Key] = string.Join(", ", header.Value);
                    }
                    headersReceived = received;
                    if (!response.IsSuccessStatusCode)
                    {
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                    return body;
                }
            }
            catch (Exception e)
            {
                failure = e.InnerException != null ? e.InnerException.Message : e.Message;
                return new byte[0];
            }
        }
    }
}
