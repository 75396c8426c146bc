using UnityEngine;

/// <summary>
/// The game's dialog and busy indicator, kept across scenes and reached as
/// GameManager.sGameFunctionMgr. One dialog is open at a time; a new Show replaces it.
/// </summary>
public class MessageBox : MonoBehaviour
{
	public enum DialogType
	{
		OK,
		OKCANCEL,
	}

	public delegate void OnButton();

	public GameObject mDialog;
	public UILabel mText;
	public GameObject mCancelButton;
	public GameObject mProcess;
	public UILabel mProcessText;
	public GameObject mSpringDialog;

	private OnButton mOk;
	private OnButton mCancel;

	void Awake()
	{
		GameManager.sGameFunctionMgr = this;
		DontDestroyOnLoad(gameObject);
		mDialog.SetActive(false);
		mProcess.SetActive(false);
		mSpringDialog.SetActive(false);
	}

	// A progress shown while a level loads ends with the load.
	void OnLevelWasLoaded(int level)
	{
		HideProcess();
	}

	public void Show(string text, DialogType type, OnButton ok = null, OnButton cancel = null)
	{
		mText.text = text;
		mOk = ok;
		mCancel = cancel;
		mCancelButton.SetActive(type == DialogType.OKCANCEL);
		mDialog.SetActive(true);
	}

	public void Hide()
	{
		mDialog.SetActive(false);
	}

	public void OnOkClick()
	{
		Hide();
		if (mOk != null) mOk();
	}

	public void OnCancelClick()
	{
		Hide();
		if (mCancel != null) mCancel();
	}

	public void ShowProcess(string text)
	{
		mProcessText.text = text;
		mProcess.SetActive(true);
	}

	public void HideProcess()
	{
		mProcess.SetActive(false);
	}

	public void ShowSpringDialog()
	{
		mSpringDialog.SetActive(true);
	}

	public void OnSpringDialogClose()
	{
		mSpringDialog.SetActive(false);
	}
}
