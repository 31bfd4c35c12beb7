// Stand-in for the Chartboost ad SDK: no ad is ever on screen; asking for one prints its location.
using System;

namespace Chartboost
{
    public static class CBBinding
    {
        public static bool onBackPressed()
        {
            return false;
        }

        public static void showInterstitial(string location)
        {
            Console.WriteLine("Chartboost: interstitial asked for at " + location);
        }
    }
}
