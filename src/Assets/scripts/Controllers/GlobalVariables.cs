using UnityEngine;
using System.Runtime.InteropServices;

public class GlobalVariables : MonoBehaviour {

	public static int puntuacionP1;
	public static int puntuacionP2;
    public static int puntuacionSingle;


	public static gameMode modo;
	public enum gameMode{vsAI, Single};
	public enum difficulty{Easy, Normal, Hard};
	public static difficulty dificultad;

    public static bool musicActive = true;
	
	#if UNITY_IOS
		[DllImport ("__Internal")]
		private static extern void _LaunchGameCenter ();
		[DllImport ("__Internal")]
		private static extern void _ReportScore(string category, long score);
		[DllImport ("__Internal")]
		private static extern void _ShowAd();
		[DllImport ("__Internal")]
		private static extern void _StartGameCenter();
		
	#endif
	
	public static string facebook_name = string.Empty;
	public static string facebook_id = string.Empty;
	

	private static int showAddAt = 4;
	private static int countToAdd = 1;

	public static int bestOf = 10;

	private static void ShowAd()
	{
		#if UNITY_IOS
		_ShowAd();
		#else
		
		#endif
		
	}

	public static void showAddIfProceed()
	{
		#if UNITY_IOS
		if (countToAdd % showAddAt == 0)
			ShowAd();
		
		countToAdd++;
		if (countToAdd == 30)
			countToAdd = 0;
		#endif
	}

	public static void forceAdd() {
		#if UNITY_IOS
		ShowAd();
		#endif
	}

}
