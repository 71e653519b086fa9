/*
 * Drives a ball whose gravity stays off until StartNew is called. Start reads the GameCompleted
 * preference to choose between dropping the ball at once and showing the resume option, which
 * leaves the ball hanging. Each collision reuses the vertical speed from the first impact,
 * shrinking it by bounceRate every time. The first lasting contact fades the ball and starts the
 * menu's LoadMenu coroutine.
 */
using UnityEngine;

public class BallBounce : MonoBehaviour 
{

    public float bounceRate = 1.5f;
    public AudioClip ballBounceClip;

    private bool velocitySaved = false;
    private Vector3 savedVelocity;
    private GameObject goUI;
    private bool menuLoading = false;

    private Utility ut;

	void Awake () 
    {
        // Gravity is off here so the ball hangs until StartNew turns it on.
        rigidbody.useGravity = false;
        ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;
	}
	
	void Start () 
    {
        bool bNew = true;

        //Check to see if current state of game is finished, if not, show resume button
        if (PlayerPrefs.HasKey("GameCompleted"))
        {
            string result = PlayerPrefs.GetString("GameCompleted");
            Debug.Log(result);

            // Only the exact value "no" counts as an unfinished game; a missing key or any other
            // value starts a new one.
            if (result == "no")
            {
                bNew = false;
            }
        }

        //Get UI menu
        goUI = GameObject.Find("UIMenu");

        if (bNew)
        {
            StartNew();
        }
        else
        {
            Debug.Log(bNew);
            //Start resume code
            if (goUI != null)
            {
                MenuSystem ms = goUI.GetComponent<MenuSystem>();

                if (ms != null)
                {
                    ms.ShowResume(true);
                }
                else
                {
                    Debug.Log("Component menu system not found");
                }

            }
            else
            {
                Debug.Log("UI Menu not found");
            }
        }
	}

    public void StartNew()
    {
        rigidbody.useGravity = true;
        // This sets gravity for the whole physics scene, not only this ball.
        Physics.gravity = new Vector3(0, -9.8f, 0);
    }

	void OnCollisionEnter (Collision col)
    {
        // The first impact's velocity is captured once, and later bounces are derived from it
        // rather than from the current velocity.
        if (velocitySaved == false)
        {
            savedVelocity = rigidbody.velocity;
            velocitySaved = true;
        }

        Vector3 contactPoint = col.contacts[0].point;

        //reduce bounced to less than original velocity
        gameObject.rigidbody.velocity = new Vector3(0, savedVelocity.y, 0);
        // With a saved y of 6 and rate 1.5, successive bounces get 6, then 4, then about 2.67; x
        // and z are zeroed.
        savedVelocity.y = savedVelocity.y / bounceRate;

        // The sound plays only when a clip is assigned and the global sound setting is on.
        if (ballBounceClip != null && GameManager.Inst.SoundOn == true)
        {
            ut.PlayAudioClip(ballBounceClip, contactPoint, 1.0f);
        }

	}

    /// <summary>
    /// Runs on every physics step while the ball touches something; only the first fades it out and
    /// starts LoadMenu.
    /// </summary>
    void OnCollisionStay(Collision col)
    {
        if (menuLoading)
        {
            return;
        }
        menuLoading = true;

        Color c = new Color(0, 0, 0, 0);
        gameObject.ColorTo(c, 2, .1f);

        //Hide screen flash if on
        SendMessageUpwards("HideFlash");

        if (goUI != null)
        {
            MenuSystem ms = goUI.GetComponent<MenuSystem>();

            if (ms != null)
            {
                // The coroutine is started by name on the MenuSystem component, so it runs on that
                // object.
                ms.StartCoroutine("LoadMenu");
            }
            else
            {
                Debug.Log("Component menu system not found");
            }

        }
        else
        {
            Debug.Log("UI Menu not found");
        }
    }
}
