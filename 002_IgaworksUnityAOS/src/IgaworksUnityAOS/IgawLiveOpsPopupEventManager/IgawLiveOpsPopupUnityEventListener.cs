/*
 * Declares two popup callbacks, one for a click and one for a cancel-button click.
 */
using UnityEngine;

namespace IgaworksUnityAOS.IgawLiveOpsPopupEventManager
{
	interface
	IgawLiveOpsPopupUnityEventListener
	{
		void onPopupClick ();
		void onCancelPopupBtnClick();
	}
}
