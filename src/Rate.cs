using UnityEngine;

public class Rate : MonoBehaviour {	
	
	
	// Occurs when the script is clicked with the mouse (or a finger goes down *and* up over the trigger collider).
	void OnClick () {
		
		// Store identifiers passed to Reign for each platform; empty strings leave that platform
		// without an entry.
		Reign.MarketingDesc reviewDesc = new Reign.MarketingDesc()
        {
            Editor_URL = "http://www.studio.example/",
            Win8_PackageFamilyName = string.Empty,
            iOS_AppID = "YOUR_IOS_APP_ID",
            Android_BundleID = "com.Ixvovan.TrashEscape",
            BB10_AppID = string.Empty,
        };
                
        Reign.MarketingManager.OpenStoreForReview(reviewDesc);
	}
	
}
