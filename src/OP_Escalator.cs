/// <summary>
/// Object panel that declares input handlers for its rotate and delete buttons.
/// </summary>
public class OP_Escalator : ObjectPanel {
    public OP_Escalator() {
    }

    public override void Init() {
    }

    private void OnBtn_Rotate_Input(ref POINTER_INFO ptr) {
    }

    private void OnBtn_Delete_Input(ref POINTER_INFO ptr) {
    }
}
