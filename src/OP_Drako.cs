/*
 * Object panel holding a fire-rate text field, with handlers for a duration field commit and for
 * delete and rotate button input.
 */
using UnityEngine;

public class OP_Drako : ObjectPanel {
    public UITextField field_Firerate;

    public OP_Drako() {
    }

    public override void Init() {
    }

    public void OnEnable() {
    }

    private void OnField_Duration_Commit(IKeyFocusable field) {
    }

    private void OnBtn_Delete_Input(ref POINTER_INFO ptr) {
    }

    private void OnBtn_Rotate_Input(ref POINTER_INFO ptr) {
    }
}
