using System;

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
            throw new NotImplementedException();
        }
    }
}
