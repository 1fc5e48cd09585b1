// Stand-in for Photon PUN 1.x's PhotonView, PhotonMessageInfo and PhotonStream: view IDs, ownership,
// instantiation data, and RPCs called by reflection on this client's [PunRPC] methods.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : Photon.MonoBehaviour
{
	/// <summary>Live views by view ID.</summary>
	internal static readonly Dictionary<int, PhotonView> registry = new Dictionary<int, PhotonView>();
	/// <summary>Instantiation data by instantiation ID (the first view ID of the instantiated object).</summary>
	internal static readonly Dictionary<int, object[]> instantiationDataById = new Dictionary<int, object[]>();

	/// <summary>The view ID; PhotonNetwork sets it on a prefab's views without registering them.</summary>
	internal int id;
	public int ownerId;
	public int instantiationId;
	internal GameObject instantiatedRoot;
	private bool didAwake;
	/// <summary>The scripts whose OnPhotonSerializeView this view sends; a copy of a prefab gets its own list.</summary>
	public List<Component> ObservedComponents = new List<Component>();

	public static PhotonView Get(Component component)
	{
		return component.GetComponent<PhotonView>();
	}

	/// <summary>IDs below PhotonNetwork.MAX_VIEW_IDS belong to the scene; above, the owner is viewID / MAX_VIEW_IDS.</summary>
	public int viewID
	{
		get
		{
			return this.id;
		}
		set
		{
			this.Unregister();
			this.id = value;
			this.ownerId = value / PhotonNetwork.MAX_VIEW_IDS;
			if (this.didAwake)
			{
				this.Register();
			}
		}
	}

	/// <summary>Scene views (owner 0, or an owner who left) belong to the master client.</summary>
	public bool isMine
	{
		get
		{
			return this.ownerId == PhotonNetwork.player.ID || (this.owner == null && PhotonNetwork.isMasterClient);
		}
	}

	public PhotonPlayer owner
	{
		get
		{
			Room room = PhotonNetwork.room;
			return (room == null || this.ownerId == 0) ? null : room.Find(this.ownerId);
		}
	}

	public object[] instantiationData
	{
		get
		{
			object[] data;
			instantiationDataById.TryGetValue(this.instantiationId, out data);
			return data;
		}
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.RPC(this, methodName, target, null, parameters);
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (targetPlayer == null)
		{
			Debug.LogError("RPC " + methodName + " not sent: no target player.");
			return;
		}
		PhotonNetwork.RPC(this, methodName, PhotonTargets.All, targetPlayer, parameters);
	}

	/// <summary>A view without an ID (added in the scene) takes the lowest free scene ID, as PUN's editor assigns them.</summary>
	void Awake()
	{
		this.didAwake = true;
		if (this.id == 0)
		{
			int id = 1;
			while (registry.ContainsKey(id) && registry[id] != null)
			{
				id++;
			}
			this.id = id;
			this.ownerId = 0;
		}
		this.Register();
	}

	void OnDestroy()
	{
		this.Unregister();
		if (this.instantiationId != 0 && this.instantiationId == this.id)
		{
			instantiationDataById.Remove(this.instantiationId);
		}
	}

	private void Register()
	{
		if (this.id == 0)
		{
			return;
		}
		PhotonView other;
		if (registry.TryGetValue(this.id, out other) && other != null && !ReferenceEquals(other, this))
		{
			Debug.LogError("Two views with ID " + this.id + ": " + this.name + " and " + other.name + ".");
		}
		registry[this.id] = this;
	}

	private void Unregister()
	{
		PhotonView other;
		if (registry.TryGetValue(this.id, out other) && ReferenceEquals(other, this))
		{
			registry.Remove(this.id);
		}
	}

	/// <summary>The lowest free view ID in the owner's range (1..999 above owner * MAX_VIEW_IDS).</summary>
	internal static int AllocateViewID(int ownerActor, ICollection<int> taken)
	{
		for (int sub = 1; sub < PhotonNetwork.MAX_VIEW_IDS; sub++)
		{
			int id = ownerActor * PhotonNetwork.MAX_VIEW_IDS + sub;
			PhotonView view;
			if (!taken.Contains(id) && (!registry.TryGetValue(id, out view) || view == null))
			{
				return id;
			}
		}
		throw new InvalidOperationException("Player " + ownerActor + " has no free view ID left.");
	}

	/// <summary>Calls the [PunRPC] method of that name on every script of this object whose parameters fit,
	/// with a PhotonMessageInfo appended when the method takes one.</summary>
	internal void ExecuteRpc(string methodName, object[] parameters, PhotonPlayer sender)
	{
		parameters = parameters ?? new object[0];
		int receivers = 0;
		foreach (UnityEngine.MonoBehaviour script in this.GetComponents<UnityEngine.MonoBehaviour>())
		{
			if (script == null)
			{
				continue;
			}
			bool wantsInfo;
			MethodInfo method = FindRpcMethod(script.GetType(), methodName, parameters, out wantsInfo);
			if (method == null)
			{
				continue;
			}
			object[] args = parameters;
			if (wantsInfo)
			{
				args = new object[parameters.Length + 1];
				parameters.CopyTo(args, 0);
				args[parameters.Length] = new PhotonMessageInfo(sender, PhotonNetwork.time, this);
			}
			receivers++;
			Call(method, script, args);
		}
		if (receivers == 0)
		{
			List<string> types = new List<string>();
			foreach (object p in parameters)
			{
				types.Add(p == null ? "null" : p.GetType().Name);
			}
			Debug.LogError("No [PunRPC] method " + methodName + "(" + string.Join(", ", types.ToArray()) + ") on view " + this.id + ".");
		}
	}

	private static MethodInfo FindRpcMethod(Type type, string methodName, object[] parameters, out bool wantsInfo)
	{
		for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
		{
			foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (method.Name != methodName || !method.IsDefined(typeof(PunRPC), true))
				{
					continue;
				}
				ParameterInfo[] ps = method.GetParameters();
				wantsInfo = ps.Length == parameters.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo);
				if (ps.Length != parameters.Length && !wantsInfo)
				{
					continue;
				}
				bool fits = true;
				for (int i = 0; i < parameters.Length && fits; i++)
				{
					Type pt = ps[i].ParameterType;
					fits = parameters[i] == null ? !pt.IsValueType : pt.IsInstanceOfType(parameters[i]);
				}
				if (fits)
				{
					return method;
				}
			}
		}
		wantsInfo = false;
		return null;
	}

	/// <summary>The owner side of PUN's view updates: each observed script writes its OnPhotonSerializeView.</summary>
	internal static void SerializeOwnViews()
	{
		foreach (PhotonView view in new List<PhotonView>(registry.Values))
		{
			List<Component> observed = view != null ? view.ObservedComponents : null;
			if (view == null || !view.isMine)
			{
				continue;
			}
			PhotonStream stream = new PhotonStream(true, null);
			PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, PhotonNetwork.time, view);
			foreach (Component component in observed.ToArray())
			{
				if (component == null)
				{
					continue;
				}
				for (Type t = component.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
				{
					MethodInfo method = t.GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new Type[] { typeof(PhotonStream), typeof(PhotonMessageInfo) }, null);
					if (method != null)
					{
						Call(method, component, new object[] { stream, info });
						break;
					}
				}
			}
		}
	}

	private static void Call(MethodInfo method, object target, object[] args)
	{
		try
		{
			method.Invoke(target, args);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}
}

public struct PhotonMessageInfo
{
	public readonly PhotonPlayer sender;
	public readonly double timestamp;
	public readonly PhotonView photonView;

	public PhotonMessageInfo(PhotonPlayer sender, double timestamp, PhotonView view)
	{
		this.sender = sender;
		this.timestamp = timestamp;
		this.photonView = view;
	}
}

/// <summary>The values one view's owner writes, or a receiver reads, in order.</summary>
public class PhotonStream
{
	private readonly bool write;
	private readonly List<object> data;
	private int readPos;

	public PhotonStream(bool write, object[] incomingData)
	{
		this.write = write;
		this.data = incomingData == null ? new List<object>() : new List<object>(incomingData);
	}

	public bool isWriting
	{
		get { return this.write; }
	}

	public void SendNext(object obj)
	{
		if (!this.write)
		{
			Debug.LogError("This stream is read only: only the view's owner writes.");
			return;
		}
		this.data.Add(obj);
	}

	public object ReceiveNext()
	{
		if (this.write)
		{
			Debug.LogError("This stream is being written: nothing to read.");
			return null;
		}
		return this.data[this.readPos++];
	}
}
