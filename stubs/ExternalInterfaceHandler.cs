// Stand-in for the native bridge to ads, billing, analytics and app quit. It prints each request;
// purchases and rewarded videos answer "false" (unpaid, not watched) unless a test itself calls
// AnswerForTest; ApplicationQuit quits the application.
using UnityEngine;

public enum eEXTERNAL_REQ_TYPE
{
	GoogleAnalyticsEvent,
	Show_FullScreen_Ads,
	Show_Video_Ads,
	InAppConsumable,
	InAppNonConsumable,
	ApplicationQuit,
}

public enum eEXTERNAL_BackGround_FullAds
{
	Activate,
	Deactivate,
}

public class ExternalInterfaceHandler
{
	public delegate void ReciverCallBack(eEXTERNAL_REQ_TYPE pType, string pId, string pStatus);

	static ExternalInterfaceHandler mInstance;
	string msAnswer = "false";

	public static ExternalInterfaceHandler Instance
	{
		get { return mInstance ?? (mInstance = new ExternalInterfaceHandler()); }
	}

	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds { get; set; }

	/// For tests only: what purchases and rewarded videos answer from now on.
	public void AnswerForTest(bool pPaid)
	{
		msAnswer = pPaid ? "true" : "false";
	}

	public void SendRequest(eEXTERNAL_REQ_TYPE pType, string pId, ReciverCallBack pCallBack = null)
	{
		EngineHost.Print("request: " + pType + " " + pId);
		if (pType == eEXTERNAL_REQ_TYPE.ApplicationQuit)
		{
			Application.Quit();
			return;
		}
		if (pCallBack == null)
		{
			return;
		}
		bool lPaid = pType == eEXTERNAL_REQ_TYPE.Show_Video_Ads || pType == eEXTERNAL_REQ_TYPE.InAppConsumable || pType == eEXTERNAL_REQ_TYPE.InAppNonConsumable;
		pCallBack(pType, pId, lPaid ? msAnswer : "true");
	}
}
