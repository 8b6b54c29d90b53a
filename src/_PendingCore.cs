// Temporary, delete when merging with project-core: GameItems.ContextMenu raises EventManager.onEat and
// onEquip through raisers EventManager.OnEat(int id) and OnEquip(int id), which the EventManager being
// written in parallel must have. These stand-ins only keep this branch compiling; once EventManager has
// the two methods they are no longer called (instance methods win over extension methods).
using GameEvents;

static class PendingEventManagerRaisers
{
    public static void OnEat(this EventManager manager, int id) { }
    public static void OnEquip(this EventManager manager, int id) { }
}
