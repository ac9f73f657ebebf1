// Stand-in for Unity's legacy networking and master server, in one process: a registered host is
// listed to whoever asks, starting a server or connecting sends the matching message to every
// script, and an RPC calls the named method on the peer view that the host part linked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute { }

	public enum RPCMode { Others, OthersBuffered }

	public enum MasterServerEvent { HostListReceived }

	public class HostData
	{
		public string gameType;
		public string gameName;
	}

	public static class Network
	{
		public static bool isServer;
		public static bool isClient;
		public static bool HavePublicAddress() => false;

		public static void InitializeServer(int connections, int port, bool useNat)
		{
			isServer = true;
			Send_To_All("OnServerInitialized");
		}

		public static void Connect(HostData host)
		{
			isClient = true;
			Send_To_All("OnConnectedToServer");
		}

		internal static void Send_To_All(string message, object value = null)
		{
			foreach (GameObject g in Engine.scene.ToList()) if (!g.destroyed && g.activeInHierarchy) g.SendMessage(message, value);
		}

		internal static void Reset()
		{
			isServer = false;
			isClient = false;
			MasterServer.hosts.Clear();
		}
	}

	public static class MasterServer
	{
		internal static List<HostData> hosts = new List<HostData>();
		static string requested_type;

		public static void RegisterHost(string gameType, string gameName)
		{
			hosts.Add(new HostData { gameType = gameType, gameName = gameName });
		}

		/// <summary>Answers at once with OnMasterServerEvent(HostListReceived) to every script.</summary>
		public static void RequestHostList(string gameType)
		{
			requested_type = gameType;
			Network.Send_To_All("OnMasterServerEvent", MasterServerEvent.HostListReceived);
		}

		public static HostData[] PollHostList() => hosts.Where(h => h.gameType == requested_type).ToArray();
	}

	/// <summary>Calls go to the peer view linked with Link; arguments that don't fit the method fail loudly.</summary>
	public class NetworkView : Behaviour
	{
		public NetworkView peer;

		public static void Link(NetworkView a, NetworkView b) { a.peer = b; b.peer = a; }

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (peer == null) return;
			foreach (MonoBehaviour script in peer.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null || method.GetCustomAttribute<RPC>() == null) continue;
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length != args.Length || parameters.Where((p, i) => !p.ParameterType.IsInstanceOfType(args[i])).Any())
					throw new ArgumentException("Sending RPC '" + name + "' failed because the number or type of parameters doesn't match the RPC declaration");
				method.Invoke(script, args);
				return;
			}
			throw new ArgumentException("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + peer.gameObject.name + "'");
		}
	}
}
