/// <summary>
/// Tracks whether a GameObject's UI is ready using this component, where a missing component counts
/// as ready. SetReady adds the component if needed and sets IsDone.
/// </summary>
public class GuidePause : UnityEngine.MonoBehaviour
{
  public bool isDone;
  public int Index = -1;

  public void SetDone()
  {
    // Writes the field directly, so no "ui_init_complete" broadcast is sent.
    this.isDone = true;
  }

  public static GuidePause AddReadyComponent(UnityEngine.GameObject go)
  {
    GuidePause component = go.GetComponent<GuidePause>();
    if (component)
      return component;
    return go.AddComponent<GuidePause>();
  }

  /// <summary>界面是否已经准备好</summary>
  public static bool IsUIReady(UnityEngine.GameObject go)
  {
    if (go == null)
    {
      UnityEngine.Debug.Log("ui ready with null gameObject");
      return true;
    }
    GuidePause component = go.GetComponent<GuidePause>();
    // A GameObject without this component is reported as ready.
    return component == null || component.IsDone;
  }

  public static void SetReady(UnityEngine.GameObject go, bool isReady)
  {
    AddReadyComponent(go).IsDone = isReady;
  }

  public bool IsDone
  {
    get => this.isDone;
    set
    {
      // Broadcasts only when the value changes from false to true, so setting true twice sends one
      // event.
      if (!this.isDone && value)
        EventNotificationCenter.GetInstance().Broadcast("ui_init_complete");
      this.isDone = value;
    }
  }
}
