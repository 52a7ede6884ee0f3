// Stand-in for the game's server: an HTTP listener on 127.0.0.1 that answers each request path of
// UrlDefine.Kind with the JSON the game's callbacks read, computed from the posted form and a small
// in-memory state kept for this run only. It prints each request and answer. It is not the real
// server: there are no accounts and no rules beyond what the answers need.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace GameServer
{
	public class StandInServer
	{
		/// <summary>
		/// First-clear bonus: server item kind 2 (diamonds; the game subtracts one for ItemData.Kind.StoreCoin), 5 of them.
		/// </summary>
		private const int FIRST_CLEAR_KIND = 2;
		private const int FIRST_CLEAR_VALUE = 5;

		/// <summary>
		/// Pocket money: server item kind 1 (coins), this many per gift level.
		/// </summary>
		private const int POCKET_MONEY_ITEM_TYPE = 1;
		private const int POCKET_MONEY_PER_LEVEL = 100;

		/// <summary>
		/// Video rewards: views a day, and diamonds (map) or rare oden (room) per view.
		/// </summary>
		private const int MOVIE_DAY_LIMIT = 5;
		private const int MOVIE_AMOUNT = 1;
		private const int ROOM_MOVIE_DAY_LIMIT = 5;
		private const int ROOM_MOVIE_AMOUNT = 5;

		/// <summary>
		/// The game's gift-oden level table, linked into the build output.
		/// </summary>
		private const string GIFT_ODEN_FILE = "RoomGiftOden.json";

		private readonly HttpListener mListener = new HttpListener();
		private readonly Thread mThread;

		/// <summary>
		/// (event_id, chapter_id, stage_id) already won once.
		/// </summary>
		private readonly HashSet<string> mClearedStages = new HashSet<string>();

		/// <summary>
		/// level → cost_oden of one gift at that level.
		/// </summary>
		private readonly Dictionary<int, int> mGiftCost = new Dictionary<int, int>();
		private int mGiftLevel = 1;
		private int mTotalGift = 0;

		/// <summary>
		/// The day the counters below belong to; they restart on a new day.
		/// </summary>
		private DateTime mDay = DateTime.Today;
		private bool mPocketMoneyTaken = false;
		private int mMovieCount = 0;
		private int mRoomMovieCount = 0;

		public string Url { get; private set; }

		private StandInServer(int port)
		{
			foreach (JsonNode row in JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, GIFT_ODEN_FILE))).AsArray())
			{
				mGiftCost[(int)row["level"]] = (int)row["cost_oden"];
			}
			Url = "http://127.0.0.1:" + port;
			mListener.Prefixes.Add(Url + "/");
			mListener.Start();
			mThread = new Thread(Serve) { IsBackground = true, Name = "StandInServer" };
			mThread.Start();
		}

		/// <summary>
		/// Starts listening on 127.0.0.1:port; port 0 takes any free port.
		/// </summary>
		public static StandInServer Start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			return new StandInServer(port);
		}

		public void Stop()
		{
			mListener.Close();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = mListener.GetContext();
				}
				catch (Exception)
				{
					// Stopped.
					return;
				}
				Handle(context);
			}
		}

		private void Handle(HttpListenerContext context)
		{
			string body;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}
			NameValueCollection form = HttpUtility.ParseQueryString(body);
			string path = context.Request.Url.AbsolutePath;
			Console.WriteLine("[Server] " + path + " {" + string.Join(", ", form.AllKeys.Select(key => key + "=" + form[key])) + "}");

			string answer = Answer(path, form);
			int status = answer == null ? 404 : 200;
			if (answer == null)
			{
				answer = "{\"error\":\"unknown path\"}";
			}
			Console.WriteLine("[Server] -> " + (status == 200 ? string.Empty : status + " ") + answer);

			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		/// <summary>
		/// The answer text for a path, or null for an unknown path.
		/// </summary>
		private string Answer(string path, NameValueCollection form)
		{
			if (mDay != DateTime.Today)
			{
				mDay = DateTime.Today;
				mPocketMoneyTaken = false;
				mMovieCount = 0;
				mRoomMovieCount = 0;
			}

			switch (path)
			{
				case "/battle_history":
				case "/event_battle_history":
					return BattleHistory(form);
				case "/lost_store_coin":
				case "/sns_check":
					return "{}";
				case "/user_battle_plus_coin":
					// An empty body is the game's sign of success.
					return string.Empty;
				case "/user_room_gift_oden":
					return GiftOden(form);
				case "/user_room_pocket_money":
					return PocketMoney();
				case "/movie_reward_data":
					return new JsonObject { ["day_limit"] = MOVIE_DAY_LIMIT, ["user_count"] = mMovieCount }.ToJsonString();
				case "/room_movie_reward_data":
					return new JsonObject { ["day_limit"] = ROOM_MOVIE_DAY_LIMIT, ["user_count"] = mRoomMovieCount }.ToJsonString();
				case "/movie_reward":
					if (mMovieCount >= MOVIE_DAY_LIMIT)
					{
						return "{\"error\":\"limit\"}";
					}
					mMovieCount++;
					return new JsonObject { ["amount"] = MOVIE_AMOUNT }.ToJsonString();
				case "/room_movie_reward":
					if (mRoomMovieCount >= ROOM_MOVIE_DAY_LIMIT)
					{
						return "[{\"error\":\"limit\"}]";
					}
					mRoomMovieCount++;
					return new JsonArray(new JsonObject { ["amount"] = ROOM_MOVIE_AMOUNT }).ToJsonString();
				default:
					return null;
			}
		}

		/// <summary>
		/// The first win of a stage gives the first-clear bonus; anything else gives nothing.
		/// </summary>
		private string BattleHistory(NameValueCollection form)
		{
			string stage = form["event_id"] + "/" + form["chapter_id"] + "/" + form["stage_id"];
			if (form["result"] == "1" && mClearedStages.Add(stage))
			{
				return new JsonObject { ["kind"] = FIRST_CLEAR_KIND, ["value"] = FIRST_CLEAR_VALUE }.ToJsonString();
			}
			return "{}";
		}

		/// <summary>
		/// Each group id is one gift costing the current level's cost_oden, added to the total. As in
		/// the game's RoomGiftOdenData, a level is reached once the total is at least its cost_oden;
		/// a level with no row is never reached.
		/// </summary>
		private string GiftOden(NameValueCollection form)
		{
			bool levelUp = false;
			foreach (JsonNode groupId in JsonNode.Parse(form["group_ids"]).AsArray())
			{
				mTotalGift += mGiftCost[mGiftLevel];
				while (mGiftCost.ContainsKey(mGiftLevel + 1) && mTotalGift >= mGiftCost[mGiftLevel + 1])
				{
					mGiftLevel++;
					levelUp = true;
				}
			}
			return new JsonObject { ["level_up"] = levelUp, ["money_lv"] = mGiftLevel, ["total_gift"] = mTotalGift }.ToJsonString();
		}

		/// <summary>
		/// One reward a day; null after that.
		/// </summary>
		private string PocketMoney()
		{
			if (mPocketMoneyTaken)
			{
				return "{\"reward\":null}";
			}
			mPocketMoneyTaken = true;
			JsonObject reward = new JsonObject { ["item_type"] = POCKET_MONEY_ITEM_TYPE, ["amount"] = POCKET_MONEY_PER_LEVEL * mGiftLevel };
			return new JsonObject { ["reward"] = reward }.ToJsonString();
		}
	}
}
