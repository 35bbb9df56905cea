// Stand-in for Unity's UnityEngine.SocialPlatforms.ILocalUser (the members the game calls).
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}
