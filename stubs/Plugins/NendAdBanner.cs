// Stand-in for nend's banner component (NendUnityPlugin.AD.NendAdBanner): Show/Hide print a line and keep the shown state;
// the component is enabled while the banner is shown, so isActiveAndEnabled answers whether it is on screen.
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public void Show()
		{
			enabled = true;
			Debug.Log("[ad] banner show");
		}

		public void Hide()
		{
			enabled = false;
			Debug.Log("[ad] banner hide");
		}
	}
}
