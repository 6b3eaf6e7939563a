// Stand-in for the ad service, which is not rebuilt here: it shows no ad and only says that one
// was asked for.
using System;

public class ReklamScript {
	public static void InsterstitialGoster () {
		Console.WriteLine ("asks for an interstitial ad");
	}
}
