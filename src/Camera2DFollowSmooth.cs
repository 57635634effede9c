/// <summary>
/// Camera that follows its target.
/// </summary>
public class Camera2DFollowSmooth : UnityStandardAssets._2D.Camera2DFollow {
}
