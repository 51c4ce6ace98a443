/// <summary>
/// Object panel that declares handlers for delete and colour button input.
/// </summary>
public class OP_PaintDrop : ObjectPanel {
    public OP_PaintDrop() {
    }

    public override void Init() {
    }

    private void OnBtn_Delete_Input(ref POINTER_INFO ptr) {
    }

    private void OnBtn_Color_Input(ref POINTER_INFO ptr) {
    }
}
