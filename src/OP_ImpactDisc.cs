/// <summary>
/// Object panel whose only declared button handler is for delete input.
/// </summary>
public class OP_ImpactDisc : ObjectPanel {
    public OP_ImpactDisc() {
    }

    public override void Init() {
    }

    private void OnBtn_Delete_Input(ref POINTER_INFO ptr) {
    }
}
