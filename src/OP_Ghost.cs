/*
 * Object panel that exposes a static instance field and keeps path point objects and path line
 * renderers in private lists, each with its own prefab. It holds GameObject references named blue,
 * orange, pink and red, define-path toggles for orange and pink, and speed fields for orange, pink
 * (minimum and maximum) and red. Commit handlers are declared for the orange and pink fields only.
 */
using System.Collections.Generic;
using UnityEngine;

public class OP_Ghost : ObjectPanel {
    public static OP_Ghost instance;

    public GameObject pathPoint_prefab;
    private List<GameObject> pathPoints;
    public LineRenderer pathLine_prefab;
    private List<LineRenderer> pathLines;
    public GameObject blue;
    public GameObject orange;
    public GameObject pink;
    public GameObject red;
    public UIStateToggleBtn toggle_DefinePath_orange;
    public UITextField field_Speed_orange;
    public UIStateToggleBtn toggle_DefinePath_pink;
    public UITextField field_MinSpeed_pink;
    public UITextField field_MaxSpeed_pink;
    public UITextField field_Speed_red;

    public OP_Ghost() {
    }

    public override void Init() {
    }

    private void OnEnable() {
    }

    private void OnDisable() {
    }

    public void ClearPathVisuals() {
    }

    public void UpdatePathVisual() {
    }

    private void OnBtn_Delete_Input(ref POINTER_INFO ptr) {
    }

    private void OnToggle_DefinePath_Changed(IUIObject uiobj) {
    }

    private void OnField_SpeedOrange_Commit(IKeyFocusable field) {
    }

    private void OnField_MinSpeedPink_Commit(IKeyFocusable field) {
    }

    private void OnField_MaxSpeedPink_Commit(IKeyFocusable field) {
    }
}
