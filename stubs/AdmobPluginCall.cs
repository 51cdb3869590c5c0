/*
 * Stand-in for the AdMob ad plug-in that GamePlay reaches through the "admobCall" object: it shows
 * no ads and prints one line on each call.
 */
using UnityEngine;

public class AdmobPluginCall : MonoBehaviour
{
	void ShowP()
	{
		System.Console.WriteLine("ad: ShowP");
	}

	void HideP()
	{
		System.Console.WriteLine("ad: HideP");
	}
}
