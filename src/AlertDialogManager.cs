using UnityEngine;

/// <summary>
/// Message dialog (SubMenus/AlertDialog). Callers set descriptionText, whether the close button and
/// the coin widget show, and the static confirm event before opening it.
/// </summary>
public class AlertDialogManager : MonoBehaviour {
	public static string descriptionText;
	public static bool enableCloseButton;
	public static bool shouldShowCoinWidget;

	public UILabel descriptionLabel;
	public GameObject closeButton;
	public GameObject coinWidget;
	public GameObject alertBoxBody;

	public delegate void OnClickEvent();
	public static event OnClickEvent AlertDialogConfirmButtonClicked;

	void Start () {
		descriptionLabel.text = descriptionText;
		closeButton.SetActive (enableCloseButton);
		coinWidget.SetActive (shouldShowCoinWidget);
		iTween.ScaleFrom(alertBoxBody, iTween.Hash("x",0, "y", 0, "z", 0,"Time", 0.6f,"ignoretimescale",true,"EaseType","easeOutBounce"));
	}

	public void closeButtonClicked()
	{
		// Clearing the static event stops a cancelled caller's handler from firing on the next
		// dialog.
		AlertDialogConfirmButtonClicked = null;
		Destroy (transform.root.gameObject);
	}

	public void okButtonClicked()
	{
		if (AlertDialogConfirmButtonClicked != null)
		{
			AlertDialogConfirmButtonClicked();
		}
		Destroy (transform.root.gameObject);
	}
}
