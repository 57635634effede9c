/*
 * Moves the local player to another level when asked, either at once or, in progress-bar mode,
 * after the player keeps the same x position for about six seconds while a bar fills. GoToMap
 * starts the coroutine, which snapshots the player's position and cancels if x changes. NextMap
 * then hands the target to MapManager. isLoading blocks overlapping runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ColliderChangeMap : MonoBehaviour
{
	public string nameLevel;
	public float positionX;
	public float positionY;
	public string nameGameObject;
	public bool directionLeft;
	public bool modeProgressBar;
	public bool modeKeyDown;
	HeaderProgressBar headerProgressBar;

	private Vector3 previousPosition;

	private bool isLoading;

	void Start()
	{
		// Start only logs setup errors for the tag, the BoxCollider2D and its trigger flag; the
		// component stays active either way.
		if (tag != "ColliderChangeMap")
		{
			Debug.LogError("Need to add 'ColliderChangeMap' tag to ColliderChangeMap script from gameobject '" + name + "'!");
		}
		else if (GetComponent<BoxCollider2D>() == null)
		{
			Debug.LogError("Need to add BoxCollider2D component to gameobject '" + name + "'!");
		}
		else if (!GetComponent<BoxCollider2D>().isTrigger)
		{
			Debug.LogError("BoxCollider2D component to gameobject '" + name + "' need to be set as Is Trigger !");
		}
	}

	void Update()
	{

	}

	public void GoToMap()
	{
		StartCoroutine("IEGoToMap");
	}

	IEnumerator IEGoToMap()
	{
		// The character is found by root path "/Character_" plus the Photon player name; only x is
		// compared later, so vertical movement does not cancel.
		previousPosition = GameObject.Find("/Character_" + PhotonNetwork.playerName).transform.position;
		if (modeProgressBar)
		{
			// While a run is pending, further GoToMap calls end without effect.
			if (!isLoading)
			{
				isLoading = true;
				// One-second delay before the bar appears; moving during it cancels.
				yield return new WaitForSeconds(1f);
				if (previousPosition.x != GameObject.Find("/Character_" + PhotonNetwork.playerName).transform.position.x)
				{
					if (headerProgressBar != null)
					{
						Destroy(headerProgressBar.gameObject);
					}
					headerProgressBar = null;
					isLoading = false;
					yield break;
				}
				isLoading = true;
				headerProgressBar = (Instantiate(Resources.Load("HeaderProgressBar")) as GameObject).GetComponent<HeaderProgressBar>();
				headerProgressBar.transform.SetParent(transform.Find("/Canvas").transform);
				headerProgressBar.SetTarget(gameObject, 200f);
				headerProgressBar.SetRatio(0f);
				// 50 steps of 0.1 s give about 5 s, with the ratio going 0.02, 0.04 … 1.0.
				for (int i = 0; i < 50f; i++)
				{
					yield return new WaitForSeconds(0.1f);
					headerProgressBar.SetRatio((i + 1) / 50f);
					if (previousPosition.x != GameObject.Find("/Character_" + PhotonNetwork.playerName).transform.position.x)
					{
						Destroy(headerProgressBar.gameObject);
						headerProgressBar = null;
						isLoading = false;
						yield break;
					}
				}
				NextMap();
				Destroy(headerProgressBar.gameObject);
				headerProgressBar = null;
				isLoading = false;
				yield break;
			}
		}
		else
		{
			NextMap();
		}
	}

	void NextMap()
	{
		// A named target object takes precedence over positionX and positionY.
		if (!string.IsNullOrEmpty(nameGameObject))
		{
			MapManager.GetInstance().ChangeMap(nameLevel, nameGameObject, directionLeft);
		}
		else
		{
			MapManager.GetInstance().ChangeMap(nameLevel, positionX, positionY, directionLeft);
		}
	}

	void OnTriggerEnter(Collider other)
	{

	}

	/// <summary>
	/// Removes a bar still shown if this object is destroyed mid-run.
	/// </summary>
	void OnDestroy()
	{
		if (headerProgressBar != null)
		{
			DestroyImmediate(headerProgressBar.gameObject);
		}
	}
}
