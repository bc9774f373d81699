// Stand-in for Reign: with no device store here, the review opens the Editor_URL page, as Reign does in the editor.
using UnityEngine;

namespace Reign
{
	public class MarketingDesc
	{
		public string Editor_URL, Win8_PackageFamilyName, iOS_AppID, Android_BundleID, BB10_AppID;
	}

	public static class MarketingManager
	{
		public static void OpenStoreForReview(MarketingDesc desc)
		{
			Application.OpenURL(desc.Editor_URL);
		}
	}
}
