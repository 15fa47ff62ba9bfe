// Stand-in for Photon PUN's PhotonView, the PunRPC attribute, PhotonMessageInfo and PhotonTargets:
// an RPC runs the [PunRPC] methods of its name on the view's object when the targets include this
// client (the only one in this process), with the local player as sender.
using System;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public enum PhotonTargets
{
	All,
	Others,
	OthersBuffered
}

public struct PhotonMessageInfo
{
	public readonly PhotonPlayer sender;

	public PhotonMessageInfo(PhotonPlayer player)
	{
		sender = player;
	}
}

public class PhotonView : MonoBehaviour
{
	public static PhotonView Get(Component component)
	{
		return component.GetComponent<PhotonView>();
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		Console.WriteLine("[Photon] RPC " + methodName + " -> " + target);

		bool bToMe = target != PhotonTargets.Others && target != PhotonTargets.OthersBuffered;
		if (!bToMe)
			return;

		foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
		{
			foreach (MethodInfo mi in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (mi.Name != methodName || mi.GetCustomAttribute<PunRPC>() == null)
					continue;

				ParameterInfo[] ps = mi.GetParameters();
				object[] args = parameters;
				if (ps.Length > 0 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo))
				{
					args = new object[parameters.Length + 1];
					parameters.CopyTo(args, 0);
					args[parameters.Length] = new PhotonMessageInfo(PhotonNetwork.player);
				}
				if (ps.Length != args.Length)
					continue;

				mi.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}
}
