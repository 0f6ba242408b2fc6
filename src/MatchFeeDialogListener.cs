using UnityEngine;

/// <summary>
/// Entry-fee dialog (SubMenus/EntryFeeDialog). Callers set the fee (descriptionText), the prize,
/// the per-match reward and the static confirm event before opening it.
/// </summary>
public class MatchFeeDialogListener : MonoBehaviour {
	public static string descriptionText;
	public static bool enableCloseButton;
	public static string winningPrizeValue;
	public static string rewardValue;

	public UILabel descriptionLabel;
	public UILabel winningPrizeLabel;
	public UILabel rewardLabel;
	public GameObject closeButton;
	public GameObject alertBoxBody;

	public delegate void OnClickEvent();
	public static event OnClickEvent AlertDialogConfirmButtonClicked;

	void Start () {
		descriptionLabel.text = descriptionText;
		winningPrizeLabel.text = winningPrizeValue;
		rewardLabel.text = rewardValue;
		closeButton.SetActive (enableCloseButton);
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
