/*
 * Object panel with a static instance field and a static array of subtype strings. It also holds a
 * prefab and a private list for room-dark visuals, door and key object references, and a
 * define-dark toggle. It declares handlers for delete, rotate, the toggle, and door and key colour
 * switching.
 */
using System.Collections.Generic;
using UnityEngine;

public class OP_KeyDoor : ObjectPanel {
    public static OP_KeyDoor instance = null;

    private static string[] subtypes;
    public GameObject roomDark_prefab;
    private List<GameObject> roomDarkVisuals;
    public GameObject door;
    public GameObject key;
    public UIStateToggleBtn toggle_DefineDark_door;

    public OP_KeyDoor() {
    }

    public override void Init() {
    }

    private void OnEnable() {
    }

    public void UpdateRoomDarkVisual() {
    }

    public void ClearRoomVisuals() {
    }

    private void OnBtn_Delete_Input(ref POINTER_INFO ptr) {
    }

    private void OnBtn_Rotate_Input(ref POINTER_INFO ptr) {
    }

    private void OnBtn_SwitchColor_Door_Input(ref POINTER_INFO ptr) {
    }

    private void OnToggle_DefineDark_Changed(IUIObject uiobj) {
    }

    private void OnBtn_SwitchColor_Key_Input(ref POINTER_INFO ptr) {
    }
}
