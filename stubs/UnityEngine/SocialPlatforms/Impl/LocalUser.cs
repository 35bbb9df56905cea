// Stand-in for Unity's UnityEngine.SocialPlatforms.Impl.LocalUser: the device's player, signed in when Authenticate is called.
using System;

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public string id
		{
			get { return "player-1"; }
		}

		public string userName
		{
			get { return "Player"; }
		}

		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("[Social] Signed in local player " + userName + " (" + id + ")");
			callback(true);
		}
	}
}
