// Plain stand-in for the Google Play games service (sign-in and cloud saves, not rebuilt): signs a local
// player in on Start and says so with "Connect"; on "playServis" "load" it logs the cloud load, as there
// are no cloud saves here.
using System;
using UnityEngine;

public class PlayGamesService : MonoBehaviour
{
	void OnEnable() => Messenger<string>.AddListener("playServis", Serve);
	void OnDisable() => Messenger<string>.RemoveListener("playServis", Serve);
	void Start() => Messenger<bool, string>.Broadcast("Connect", true, Environment.UserName);

	void Serve(string action)
	{
		if (action == "load")
			Debug.Log("Games service: cloud load (no cloud saves here)");
	}
}
