/// <summary>
/// Object panel that declares one button handler, for delete input.
/// </summary>
public class OP_PacDot : ObjectPanel {
    public OP_PacDot() {
    }

    public override void Init() {
    }

    private void OnBtn_Delete_Input(ref POINTER_INFO ptr) {
    }
}
