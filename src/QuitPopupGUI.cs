/*
 * Shows the quit popup: Init wires a tap on the middle sprite to close the application, then
 * starts the popup's animated appearance.
 */
using P31RestKit;
using UnityEngine;

public partial class QuitPopupGUI : GUIPopup
{
	public GameObject go_anim_comps;
	public PackedSprite ps_middle;

	public QuitPopupGUI():base(eType.quit)
	{
	}

	public void Init()
	{
		InitLabels();
		InitButtons();

		StartCoroutine(AppearAnimatedPopup());
	}

	private void InitLabels()
	{ }

	private void InitButtons()
	{
		// Subscribes with +=, so each further Init call adds another subscription and a tap runs
		// the handler once more.
		ps_middle.OnInputDelegate += OnBtn_Quit_Input;
		ps_middle.ButtonActivated();
	}

	private void OnBtn_Quit_Input(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Application.Quit();
		}
	}

	private void OnBtn_Cancel_Input(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{ }
	}
}
