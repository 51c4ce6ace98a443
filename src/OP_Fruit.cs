/// <summary>
/// Object panel whose only declared button handler is for delete input.
/// </summary>
public class OP_Fruit : ObjectPanel {
    public OP_Fruit() {
    }

    public override void Init() {
    }

    private void OnBtn_Delete_Input(ref POINTER_INFO ptr) {
    }
}
