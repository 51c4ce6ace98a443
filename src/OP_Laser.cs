/*
 * Object panel with text fields for life, sleep and wait values, each with its own commit handler.
 * It also has rotate, delete and colour button handlers and an OnEnable hook.
 */
using UnityEngine;

public class OP_Laser : ObjectPanel {
    public UITextField field_Life;
    public UITextField field_Sleep;
    public UITextField field_Wait;

    public OP_Laser() {
    }

    public override void Init() {
    }

    private void OnEnable() {
    }

    private void OnBtn_Rotate_Input(ref POINTER_INFO ptr) {
    }

    private void OnBtn_Delete_Input(ref POINTER_INFO ptr) {
    }

    private void OnBtn_Color_Input(ref POINTER_INFO ptr) {
    }

    private void OnField_Life_Commit(IKeyFocusable field) {
    }

    private void OnField_Sleep_Commit(IKeyFocusable field) {
    }

    private void OnField_Wait_Commit(IKeyFocusable field) {
    }
}
