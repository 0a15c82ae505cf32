using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace GameServer
{
    /// <summary>
    /// The client of the game's server: one plain instance, created on first use. Initialize sets the
    /// endpoint read from the game status; each request is posted as the XML of its request type to
    /// {endpoint}/{service} and answered through its callback.
    /// </summary>
    public class GameServerManager
    {
        static GameServerManager instance;

        string endpointUrl;

        /// <summary>
        /// Server time minus device time, learned from the server's answers; zero until then.
        /// </summary>
        TimeSpan serverTimeOffset = TimeSpan.Zero;

        public static GameServerManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameServerManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Requests sent and not answered yet.
        /// </summary>
        public int ActiveRequests { get; private set; }

        /// <summary>
        /// Checksum of the installed package, sent with requests so the server can spot altered clients.
        /// </summary>
        public string Checksum { get; set; }

        /// <summary>
        /// Takes the endpoint that requests are posted to (without a trailing slash).
        /// </summary>
        public void Initialize(string endpointUrl)
        {
            this.endpointUrl = (endpointUrl == null) ? null : endpointUrl.TrimEnd('/');
        }

        /// <summary>
        /// The current time on the server, in UTC.
        /// </summary>
        public DateTime getServerTime()
        {
            return DateTime.UtcNow + serverTimeOffset;
        }

        /// <summary>
        /// Reads the currencies of the session's user.
        /// </summary>
        public void GetUserCurrencies(string sessionId, Action<CurrencyResponse> callback)
        {
            CurrencyGetRequest request = new CurrencyGetRequest();
            request.SessionId = sessionId;
            SendRequest("CurrencyGet", request, callback);
        }

        /// <summary>
        /// Posts the request to the service and calls back (if not null) with the answer: a new
        /// response with NETWORK_ERROR when nothing came back, SERVER_EXCEPTION when it does not parse.
        /// </summary>
        public void SendRequest<TRequest, TResponse>(string service, SerializableRequest<TRequest> request, Action<TResponse> callback)
            where TRequest : SerializableRequest<TRequest>
            where TResponse : SerializableResponse<TResponse>, new()
        {
            ActiveRequests++;
            AppManager.Instance.StartCoroutine(CoSendRequest(endpointUrl + "/" + service, request.ToXml(), callback));
        }

        IEnumerator CoSendRequest<TResponse>(string url, string body, Action<TResponse> callback)
            where TResponse : SerializableResponse<TResponse>, new()
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["Content-Type"] = "text/xml; charset=utf-8";
            if (Checksum != null)
            {
                headers["Checksum"] = Checksum;
            }
            WWW www = new WWW(url, Encoding.UTF8.GetBytes(body), headers);
            yield return www;

            TResponse response;
            if (www.error != null)
            {
                response = Failed<TResponse>(ResponseStatus.NETWORK_ERROR);
            }
            else
            {
                LearnServerTime(www.responseHeaders);
                try
                {
                    response = SerializableResponse<TResponse>.FromXml(www.text) ?? Failed<TResponse>(ResponseStatus.SERVER_EXCEPTION);
                }
                catch (InvalidOperationException)
                {
                    response = Failed<TResponse>(ResponseStatus.SERVER_EXCEPTION);
                }
            }
            ActiveRequests--;
            if (callback != null)
            {
                callback(response);
            }
        }

        static TResponse Failed<TResponse>(ResponseStatus status)
            where TResponse : SerializableResponse<TResponse>, new()
        {
            TResponse response = new TResponse();
            response.ResponseStatus = status;
            return response;
        }

        /// <summary>
        /// Takes the offset of server time from the answer's HTTP Date header, when it has one.
        /// </summary>
        void LearnServerTime(Dictionary<string, string> responseHeaders)
        {
            string date;
            DateTime serverTime;
            if (responseHeaders.TryGetValue("Date", out date) &&
                DateTime.TryParseExact(date, "r", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out serverTime))
            {
                serverTimeOffset = serverTime - DateTime.UtcNow;
            }
        }
    }
}
