/// <summary>
/// Camera view that follows its target.
/// </summary>
public class Camera2DView : UnityStandardAssets._2D.Camera2DFollow {
}
