/// <summary>
/// Object panel that declares a single button handler, for delete input.
/// </summary>
public class OP_MissionTaskKey : ObjectPanel {
    public OP_MissionTaskKey() {
    }

    public override void Init() {
    }

    private void OnBtn_Delete_Input(ref POINTER_INFO ptr) {
    }
}
