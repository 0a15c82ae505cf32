// Stand-in for the game's server: an HTTP host on loopback that answers the game status and the services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameServer;

namespace ServerStandIn
{
    /// <summary>
    /// The server on 127.0.0.1, usable in-process: Start it, point the client at Url, Dispose to stop.
    /// </summary>
    public sealed class GameServerStandIn : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly ServerState state = new ServerState();
        readonly Services services;
        readonly Thread loop;

        GameServerStandIn(int port)
        {
            services = new Services(state);
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            loop = new Thread(Listen) { IsBackground = true, Name = "GameServerStandIn" };
            loop.Start();
        }

        /// <summary>
        /// Base URL, without a trailing slash.
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// Starts listening on the port, or on a free one when port is 0.
        /// </summary>
        public static GameServerStandIn Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            return new GameServerStandIn(port);
        }

        public ServerUser FindUserById(string userId)
        {
            lock (state)
            {
                return userId == null ? null : state.Users.GetValueOrDefault(userId);
            }
        }

        /// <summary>
        /// The user with this nickname (case-insensitive), or null.
        /// </summary>
        public ServerUser FindUserByNickname(string nickname)
        {
            lock (state)
            {
                return state.FindByNickname(nickname);
            }
        }

        public void SetCurrency(string userId, string currencyType, long amount)
        {
            lock (state)
            {
                state.Users[userId].Currencies[currencyType] = amount;
            }
        }

        /// <summary>
        /// Stores a new game of these members; the first member has the turn.
        /// </summary>
        public ServerGame AddGame(string metaData, params string[] memberUserIds)
        {
            lock (state)
            {
                return state.AddGame(metaData, memberUserIds);
            }
        }

        public ServerGame FindGame(string gameId)
        {
            lock (state)
            {
                return gameId == null ? null : state.Games.GetValueOrDefault(gameId);
            }
        }

        public ServerLeague FindLeague(string leagueId)
        {
            lock (state)
            {
                return leagueId == null ? null : state.Leagues.GetValueOrDefault(leagueId);
            }
        }

        /// <summary>
        /// The codes of the welcome packs the server was seeded with.
        /// </summary>
        public IEnumerable<string> WelcomePackCodes
        {
            get
            {
                lock (state)
                {
                    return new List<string>(state.WelcomePacks.Keys);
                }
            }
        }

        public void Dispose()
        {
            if (listener.IsListening)
            {
                listener.Stop();
                loop.Join();
            }
            listener.Close();
        }

        void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            string service = request.Url.AbsolutePath.Trim('/');
            string text = string.Empty;
            int status = 200;
            try
            {
                Func<string, string> handler = services.Find(service);
                if (request.HttpMethod == "GET" && service == "gamestatus.xml")
                {
                    text = SerializableXml.Write(typeof(GameStatus), new GameStatus { EndpointUrl = Url, ErrorCode = 0 });
                }
                else if (request.HttpMethod == "POST" && handler != null)
                {
                    string body;
                    using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    lock (state)
                    {
                        text = handler(body);
                    }
                }
                else
                {
                    status = 404;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer " + service + ": " + e.Message);
                status = 500;
                text = e.Message;
            }
            try
            {
                response.StatusCode = status;
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                response.ContentType = "text/xml; charset=utf-8";
                response.Headers["Date"] = DateTime.UtcNow.ToString("r");
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException)
            {
                // The client went away or the server is stopping.
            }
        }
    }
}
