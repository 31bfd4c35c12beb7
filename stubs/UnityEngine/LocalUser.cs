// Stand-in for the Unity engine's local user of the sign-in service: signing in always fails.
using System;

namespace UnityEngine
{
    public class LocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("Social: sign-in failed, no player signed in");
            callback(false);
        }
    }
}
