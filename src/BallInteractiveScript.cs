/*
 * Keeps a ball in step across players over Photon. The owning client moves it with physics and
 * lets its own character kick it with Alt. Other clients freeze its velocity and copy the position
 * and rotation received through OnPhotonSerializeView. Touching the local character requests
 * ownership, and the current owner grants any request. On the second goal-trigger entry, the owner
 * scores for the opposing team and starts a coroutine that parks the ball, waits, reclaims
 * ownership and recentres it.
 */
using UnityEngine;
using System.Collections;

public class BallInteractiveScript : Photon.MonoBehaviour
{
    #region Attributes

    private Vector3 m_NetworkPosition;
    
    private Quaternion m_NetworkRotation;

    private bool touchingMyCharacter;

    /// <summary>
    /// Counts goal-trigger entries made while owning the ball. A goal counts on the second entry,
    /// after which the count resets to 0. Both goals share this counter.
    /// </summary>
    private int hitpoints = 0;

    #endregion

    #region Methods

    // Use this for initialization
    void Start ()
    {
        m_NetworkPosition = transform.position;
        m_NetworkRotation = transform.rotation;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Only the owner moves the ball with physics. Other clients zero its velocity every frame and
        // take the position and rotation the owner sends.
        if(this.GetComponent<PhotonView>().isMine)
        {
            if (this.touchingMyCharacter)
            {
                if (Input.GetKeyDown(KeyCode.LeftAlt) || Input.GetKeyDown(KeyCode.RightAlt))
                {
                    print("addForce!!");
                    // Finds the local character by its name pattern so the kick can follow the way
                    // it faces.
                    GameObject tGameObject = GameObject.Find("/Character_" + PhotonNetwork.playerName);
                    float tF = 1;
                    if (!tGameObject.GetComponent<PlatformerCharacter2D>().IsFacingRight())
                    {
                        tF = -1f;
                    }
                    // Impulse of (2, 10), with x flipped to -2 when the character faces left, so
                    // the ball goes up and forward. Clearing the flag next allows one kick per
                    // touch.
                    this.GetComponent<Rigidbody2D>().AddForce(new Vector2(2f * tF, 10f) * 1f, ForceMode2D.Impulse);
                    this.touchingMyCharacter = false;
                }
            }
        }
        else
        {
            // Non-owners keep the rigidbody still so local physics does not fight the position
            // streamed from the owner.
            this.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
            this.UpdatedNetwork();
        }
	}

    void OnCollisionEnter2D(Collision2D other)
    {
        print("OnCollisionEnterOnCollisionEnterOnCollisionEnter!!!");
    }

	void OnTriggerEnter2D(Collider2D other)
    {
        // Reset on every trigger entry, so entering any other trigger, such as a goal or another
        // player, cancels a pending kick until the local character is touched again.
        this.touchingMyCharacter = false;
        if (other.tag == "Player")
        {
            print("balltouchPlayer!!");
            if (other.gameObject.name == "Character_" + PhotonNetwork.playerName)
			{
				print("balltouchME!!");
				this.touchingMyCharacter = true;
				if (!this.GetComponent<PhotonView>().isMine)
				{
					// A non-owner asks for the ball, and the current owner hands it over in
					// OnOwnershipRequest.
					this.GetComponent<PhotonView>().RequestOwnership();
				}
			}
        }

        if (other.tag == "Goal")
        {
            if (other.name == "ColliderRedGoal")
            {
                if (photonView.isMine)
                {
                    this.hitpoints = this.hitpoints + 1;
                    if (this.hitpoints > 1)
                    {
                        print("RED GOAL BUT!!!");
                        this.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
                        this.StartCoroutine("IECenterBall");
                        // The ball entering the red goal scores for the blue team, and the blue
                        // goal scores for red.
                        PanelGameFootStatus.GetInstance().AddScore(PanelGameFootStatus.BLUE_TEAM);
                        this.hitpoints = 0;
                    }
                }
            }
            else
            if (other.name == "ColliderBlueGoal")
            {
                if (photonView.isMine)
                {
                    this.hitpoints = this.hitpoints + 1;
                    if (this.hitpoints > 1)
                    {
                        print("BLUE GOAL BUT!!!");
                        this.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
                        this.StartCoroutine("IECenterBall");
                        PanelGameFootStatus.GetInstance().AddScore(PanelGameFootStatus.RED_TEAM);
                        this.hitpoints = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parks the ball at the centre point's x with y fixed at -8 and makes it kinematic. After 5
    /// seconds it requests ownership, then retries once per second up to 20 times. It recentres the
    /// ball and restores physics whether or not ownership came back.
    /// </summary>
    IEnumerator IECenterBall()
    {
        Vector2 tPosition = GameObject.Find("/BallCenterPoint").transform.position;
        tPosition.y = -8;
        this.transform.position = tPosition;
        this.GetComponent<Rigidbody2D>().isKinematic = true;

        yield return new WaitForSeconds(5f);
        this.photonView.RequestOwnership();
        int tRequests = 0;
        while(!this.photonView.isMine && tRequests < 20)
        {
            yield return new WaitForSeconds(1);
            this.photonView.RequestOwnership();
            tRequests = tRequests + 1;
        }
        
        tPosition = GameObject.Find("/BallCenterPoint").transform.position;
        this.transform.position = tPosition;
        this.GetComponent<Rigidbody2D>().isKinematic = false;
    }

    void OnTriggerExit2D(Collider2D other)
    {
    }

    public void OnOwnershipRequest(object[] viewAndPlayer)
    {
        PhotonView view = viewAndPlayer[0] as PhotonView;
        PhotonPlayer requestingPlayer = viewAndPlayer[1] as PhotonPlayer;

        Debug.Log("OnOwnershipRequest(): Player " + requestingPlayer + " requests ownership of: " + view + ".");

        // Only the current owner transfers the view, giving it to the requesting player's ID.
        if(this.GetComponent<PhotonView>().isMine)
        {
            view.TransferOwnership(requestingPlayer.ID);
        }
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Reads must follow the write order: position first, then rotation.
        if (stream.isWriting)
        {
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
        }
        else
        {
            m_NetworkPosition = (Vector3)stream.ReceiveNext();
            m_NetworkRotation = (Quaternion)stream.ReceiveNext();
        }
    }

    /// <summary>
    /// Applies the last received position and rotation to the remote copy.
    /// </summary>
    private void UpdatedNetwork()
    {
        // Update remote player (smooth this, this looks good, at the cost of some accuracy)
        transform.position = Vector3.Lerp(transform.position, m_NetworkPosition, PhotonNetwork.sendRateOnSerialize / 1f * Time.deltaTime);
        transform.position = m_NetworkPosition;
        transform.rotation = m_NetworkRotation;
    }
    #endregion
}
