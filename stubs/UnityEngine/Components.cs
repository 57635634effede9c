// Stand-in for the Unity engine (not rebuilt): physics, rendering, sound and GUI components as plain data.
namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float mass = 1f;

		/// <summary>An impulse changes the velocity by force / mass; a force does so over one physics step.</summary>
		public void AddForce(Vector2 pForce, ForceMode2D pMode = ForceMode2D.Force)
		{
			// The velocity changes at once, and a Force counts as one fixed 0.02-second step,
			// unlike Unity, where the physics step applies forces later.
			velocity = velocity + pForce / mass * (pMode == ForceMode2D.Impulse ? 1f : 0.02f);
		}
	}

	public class Collider : Component { public bool isTrigger; }
	public class Collider2D : Behaviour { public bool isTrigger; }
	public class BoxCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Material
	{
		public Color color = Color.white;
		public override string ToString() { return "Material " + color; }
	}

	public class Renderer : Component
	{
		Material ownMaterial;
		public int sortingOrder;
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }
	}

	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class MeshRenderer : Renderer { }
	public class TextMesh : Component { public string text; }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying;
		/// <summary>
		/// Only logs the call; isPlaying stays true from then on, unlike Unity, where it turns
		/// false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; Debug.Log("[sound] " + name + " volume " + volume); }
	}

	public class CanvasGroup : Component { public float alpha = 1f; }

	public class RectTransform : Component { public Vector2 pivot = new Vector2(0.5f, 0.5f); }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject tGameObject in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (tGameObject.GetComponent<Camera>() is Camera tCamera && tCamera.enabled) return tCamera;
				return null;
			}
		}

		/// <summary>The screen's centre shows the camera's position, 100 pixels a unit.</summary>
		public Vector3 WorldToScreenPoint(Vector3 pPosition)
		{
			Vector3 tOffset = (pPosition - transform.position) * 100f;
			return new Vector3(Screen.width / 2f + tOffset.x, Screen.height / 2f + tOffset.y, pPosition.z - transform.position.z);
		}
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string pName) { return System.Array.IndexOf(layers, pName); }
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyle() { }
		public GUIStyle(GUIStyle pOther) { fontSize = pOther.fontSize; }
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static void Label(Rect pPosition, string pText, GUIStyle pStyle = null) { Debug.Log("[gui] " + pText); }
	}
}
