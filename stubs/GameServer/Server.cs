// Stands in for the game's server: one JSON line per request over TCP on loopback, one JSON line back.
// Accounts, roles, guns, friends, arena ranks, messages and teams are kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		class Role { public int AccountId, UserId, Level, Rank, Challenges; public string Name, DeviceId = ""; public List<int> Guns = new List<int>(), Friends = new List<int>(); public List<int[]> Builds = new List<int[]>(); }
		class Mess { public int Id, Type, FromId; public string Text, Date; }
		class Session { public int AccountId = -1; }

		public const int DataVersion = 1;
		public string Setup = "{}";
		public int Port { get; private set; }
		readonly object gate = new object();
		readonly Dictionary<string, (int id, string pwd)> accounts = new Dictionary<string, (int, string)>();
		readonly List<Role> roles = new List<Role>();
		// 枪价：游戏自带配置 Resources/setup.txt 里 GunBase 的 payMoney
		static readonly Dictionary<int, int> prices = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "setup.txt")))["GunBase"].AsArray().ToDictionary(g => (int)g["gunId"], g => (int)g["payMoney"]);
		readonly Dictionary<int, List<Mess>> inbox = new Dictionary<int, List<Mess>>();
		readonly Dictionary<(int, int), int[]> teams = new Dictionary<(int, int), int[]>();
		readonly List<TcpClient> clients = new List<TcpClient>();
		int nextAccount = 1001, nextUser = 10001, nextMess = 1;
		TcpListener listener;

		public static void Main(string[] args)
		{
			var s = Start(args.Length > 0 ? int.Parse(args[0]) : 9527);
			Console.WriteLine("GameServer listening on 127.0.0.1:" + s.Port);
			Thread.Sleep(Timeout.Infinite);
		}

		public static Server Start(int port)
		{
			var s = new Server { listener = new TcpListener(IPAddress.Loopback, port) };
			s.listener.Start();
			s.Port = ((IPEndPoint)s.listener.LocalEndpoint).Port;
			new Thread(s.Accept) { IsBackground = true }.Start();
			return s;
		}

		public void Stop()
		{
			listener.Stop();
			lock (clients) { foreach (var c in clients) c.Close(); clients.Clear(); }
		}

		// 测试用的种子数据
		public int AddAccount(string name, string pwd) { lock (gate) { int id = nextAccount++; accounts[name] = (id, pwd); return id; } }
		public int AddRole(int accountId, string name, int level = 1) { lock (gate) return NewRole(accountId, name, level).UserId; }
		public void AddGun(int userId, int gunId) { lock (gate) Find(userId).Guns.Add(gunId); }
		public void AddFriend(int userId, int friendId) { lock (gate) { Find(userId).Friends.Add(friendId); Find(friendId).Friends.Add(userId); } }
		public int AddMessage(int toUserId, int fromUserId, int type, string text) { lock (gate) return Post(toUserId, fromUserId, type, text); }
		public void SetTeam(int userId, int missionId, params int[] members) { lock (gate) teams[(userId, missionId)] = members; }
		public int RankOf(int userId) { lock (gate) return Find(userId).Rank; }
		public IReadOnlyList<int> GunsOf(int userId) { lock (gate) return Find(userId).Guns.ToList(); }

		Role Find(int userId) => roles.FirstOrDefault(r => r.UserId == userId);
		Role NewRole(int accountId, string name, int level)
		{
			var r = new Role { AccountId = accountId, UserId = nextUser++, Name = name, Level = level, Rank = roles.Count + 1 };
			roles.Add(r);
			return r;
		}
		int Post(int to, int from, int type, string text)
		{
			if (!inbox.ContainsKey(to)) inbox[to] = new List<Mess>();
			inbox[to].Add(new Mess { Id = nextMess, Type = type, FromId = from, Text = text, Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm") });
			return nextMess++;
		}

		void Accept()
		{
			try
			{
				while (true)
				{
					var c = listener.AcceptTcpClient();
					lock (clients) clients.Add(c);
					new Thread(() => Serve(c)) { IsBackground = true }.Start();
				}
			}
			catch (Exception) { }
		}

		void Serve(TcpClient c)
		{
			var session = new Session();
			try
			{
				var st = c.GetStream();
				var reader = new StreamReader(st, new UTF8Encoding(false));
				var writer = new StreamWriter(st, new UTF8Encoding(false)) { AutoFlush = true };
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					JsonObject reply;
					try { lock (gate) reply = Answer(JsonNode.Parse(line).AsObject(), session); }
					catch (Exception e) { reply = new JsonObject { ["msg"] = -1, ["issucceed"] = false, ["error"] = e.Message }; }
					writer.WriteLine(reply.ToJsonString(Plain));
				}
			}
			catch (Exception) { }
			finally { c.Close(); lock (clients) clients.Remove(c); }
		}

		static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static JsonObject UserJson(Role r) => new JsonObject { ["userId"] = r.UserId, ["userName"] = r.Name, ["userLv"] = r.Level, ["rank"] = r.Rank };

		JsonObject Answer(JsonObject q, Session s)
		{
			int msg = (int)q["msg"];
			var a = new JsonObject { ["msg"] = msg, ["issucceed"] = true };
			Role me = s.AccountId < 0 ? null : roles.FirstOrDefault(r => r.AccountId == s.AccountId);
			switch (msg)
			{
				case 4: // 注册：新名字得到账号，已有名字被拒
					string name = (string)q["userName"];
					bool ok = !accounts.ContainsKey(name);
					a["zhuceresult"] = ok ? 1 : 0;
					a["issucceed"] = ok;
					if (ok) { a["accountId"] = nextAccount; accounts[name] = (nextAccount++, (string)q["pwd"]); }
					break;
				case 5: // 版本
					int dv = (int)q["dataVersion"];
					a["system"] = (int)q["system"]; a["dataVersion"] = DataVersion; a["gameVersion"] = (int)q["gameVersion"]; a["modeVerions"] = (int)q["modeVersion"];
					a["dataIsLast"] = dv >= DataVersion ? 1 : 0; a["gameIsLast"] = 1; a["modeIsLast"] = 1;
					break;
				case 6: a["setup"] = Setup; break;
				case 14: // 登录：2002 无角色，2003 有角色
					s.AccountId = (int)q["accountId"] > 0 ? (int)q["accountId"] : nextAccount++;
					me = roles.FirstOrDefault(r => r.AccountId == s.AccountId);
					a["accountId"] = s.AccountId;
					a["userMoonId"] = me == null ? 2002 : 2003;
					if (me != null) { a["user"] = UserJson(me); a["messages"] = Messages(me); }
					break;
				case 101: // 创建角色：别的角色用过的名字被拒
					string rn = (string)q["userName"];
					if (s.AccountId < 0) s.AccountId = nextAccount++;
					if (roles.Any(r => r.Name == rn && r != me)) { a["issucceed"] = false; break; }
					if (me == null) me = NewRole(s.AccountId, rn, 1);
					me.DeviceId = (string)q["deviceId"];
					a["user"] = UserJson(me);
					break;
				case 102: // 取角色数据
					if (me == null) { a["issucceed"] = false; break; }
					a["user"] = UserJson(me); a["messages"] = Messages(me);
					break;
				case 24: // 商城：已有的枪
					a["guns"] = Ids(Find((int)q["userId"])?.Guns);
					break;
				case 23: // 买枪：玩家的钱随请求带来；已有、配置里没有或钱不够则拒绝
				{
					Role r = Find((int)q["userId"]); int gun = (int)q["gunId"], money = (int)q["userMoney"];
					int price = prices.GetValueOrDefault(gun, int.MaxValue);
					bool can = r != null && !r.Guns.Contains(gun) && money >= price;
					if (can) { money -= price; r.Guns.Add(gun); }
					a["issucceed"] = can; a["gunId"] = gun; a["userMoney"] = money;
					break;
				}
				case 32: // 卖枪：有才可卖，退回半价
				{
					Role r = Find((int)q["userId"]); int gun = (int)q["gunId"], money = (int)q["userMoney"];
					bool can = r != null && r.Guns.Remove(gun);
					if (can) money += prices.GetValueOrDefault(gun) / 2;
					a["issucceed"] = can; a["gunId"] = gun; a["userMoney"] = money;
					break;
				}
				case 103: // 竞技场排名
					var list = new JsonArray();
					foreach (var r in roles.Where(r => r.Rank > 0).OrderBy(r => r.Rank))
					{
						var o = UserJson(r); o["challengeTime"] = r.Challenges; list.Add(o);
					}
					a["arena"] = list;
					a["lastTime"] = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
					break;
				case 18: // 好友列表
				{
					Role r = Find((int)q["userId"]);
					string key = (string)q["name"] ?? "";
					var fl = new JsonArray();
					if (r != null)
						foreach (var f in r.Friends.Select(Find).Where(f => f != null && f.Name.Contains(key))) fl.Add(UserJson(f));
					a["friends"] = fl;
					a["issucceed"] = r != null;
					break;
				}
				case 8: // 好友信息
				{
					Role f = Find((int)q["friendId"]);
					if (f == null) { a["issucceed"] = false; break; }
					a["user"] = UserJson(f); a["guns"] = Ids(f.Guns);
					break;
				}
				case 10: // 进入战斗；竞技场（类型8）记下挑战次数
				{
					var g = q["gameID"].AsArray().Select(n => (int)n).ToArray();
					Role r = Find(g[1]);
					a["issucceed"] = r != null;
					if (r != null && g[2] == 8) r.Challenges++;
					break;
				}
				case 303: // 队伍
				{
					int mission = (int)q["missionId"];
					teams.TryGetValue(((int)q["userId"], mission), out int[] t);
					var ids = new JsonArray(); var names = new JsonArray();
					foreach (int id in t ?? new int[0]) { ids.Add(id); names.Add(Find(id)?.Name ?? ""); }
					a["missionId"] = mission; a["playerId"] = ids; a["playerName"] = names; a["issucceed"] = t != null;
					break;
				}
				case 121: // 放置建筑
				{
					Role r = Find((int)q["userId"]);
					a["issucceed"] = r != null;
					r?.Builds.Add(new[] { (int)q["buildId"], (int)q["x"], (int)q["y"] });
					break;
				}
				default:
					a["issucceed"] = false; a["error"] = "unknown msg";
					break;
			}
			return a;
		}

		static JsonArray Ids(IEnumerable<int> ids) { var j = new JsonArray(); foreach (int i in ids ?? new int[0]) j.Add(i); return j; }

		JsonArray Messages(Role me)
		{
			var j = new JsonArray();
			if (inbox.TryGetValue(me.UserId, out var ms))
				foreach (var m in ms)
				{
					Role f = Find(m.FromId);
					j.Add(new JsonObject { ["messageId"] = m.Id, ["type"] = m.Type, ["message"] = m.Text, ["date"] = m.Date, ["fromUserId"] = m.FromId, ["fromUserName"] = f?.Name ?? "系统", ["fromUserLv"] = f?.Level ?? 0 });
				}
			return j;
		}
	}
}
