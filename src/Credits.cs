/*
 * Button handlers that open the privacy policy page, the studio website and the developer's store
 * page through the system URL handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour
{

	public void OpenPrivacyPolicy()
	{
		Application.OpenURL("https://www.studio.example/privacy-policy.html");
	}
	
	public void OpenWebpage()
	{
		Application.OpenURL("https://www.studio.example");
	}

	public void OpenStorePage()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}
}
