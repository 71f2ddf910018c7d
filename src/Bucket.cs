/*
 * Counts the balls of this bucket's colour that are inside its trigger and reports the bucket's
 * full and starred states to LevelManager. OnTriggerEnter2D and OnTriggerExit2D raise or lower
 * ballsCount and, through the StaredBallsCount property, pass each change in starred balls on to
 * LevelManager.AddStaredBall. Each frame, Update compares both counts with numberOfBalls. The
 * IsFull and IsStared setters fire OnBecameFull and Stared only when the value changes from false
 * to true. A "RestartLevel" event clears all of this state.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class Bucket : MonoBehaviour 
{
	/// <summary>
	/// The setter reports only the difference to LevelManager: going from 3 to 4 calls
	/// AddStaredBall(1), and going from 4 to 3 calls AddStaredBall(-1).
	/// </summary>
	private int StaredBallsCount {
		get {
			return staredBallsCount; 
		}
		set 
		{
			LevelManager.AddStaredBall(value - staredBallsCount);
			staredBallsCount = value;
		}
	}

	public bool IsFull{
		get{return m_isFull;}
		set
		{
			// Only a change from false to true triggers the event, so Update can set true every
			// frame and OnBecameFull still runs once.
			if (!m_isFull && value == true)
				OnBecameFull ();

			m_isFull = value;
		}
	}
	private bool IsStared {
		get{ return m_isStared; }
		set { 

            // The bonus also needs mayBeStared; the new value is stored even when Stared is
            // skipped.
            if (m_isStared == false && value == true && mayBeStared)
				Stared ();

			m_isStared = value; 
		}
	}
    

    public AudioClip fullBucket;
    public AudioClip fullStaredBucket;
    public AudioClip onBallCollider;
    public AudioClip onBallEnter;

    private AudioSource audioSound;

    public Color color = Color.white;
	public int numberOfBalls = 20;
    public bool mayBeStared = true;

    public int fullStaredBucketBonus = 5;
    public float colorChange = 1;

    private SpriteRenderer spriteRenderer;
	private TextMesh textCounter;
	private ParticleSystem particles;
    private bool m_isFull = false;
    private bool m_isStared = false;
    private int ballsCount = 0;
    private int staredBallsCount = 0;


    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        textCounter = GetComponentInChildren<TextMesh>();
        particles = GetComponent<ParticleSystem>();
        audioSound = GetComponent<AudioSource>();
    }
	// Use this for initialization
	void Start () 
	{
		LevelManager.AddBucket ();
		// Registers the starred balls needed plus the bonus that Stared later adds, e.g. 20 + 5 =
		// 25.
		if (mayBeStared)
			LevelManager.AddStaredBucket(numberOfBalls+fullStaredBucketBonus);

        UpdateColors(true);
	}

    void UpdateColors(bool force = true)
    {
        // force sets the colour at once; otherwise the colour eases toward it by Time.deltaTime *
        // colorChange each call.
        if (force == true)
            spriteRenderer.color = color;
        else
            spriteRenderer.color = Color.Lerp(spriteRenderer.color, color, Time.deltaTime * colorChange);

        if (textCounter)
        {
            Color tempColor = color;
            // The counter text uses the bucket colour at 0.15 alpha, and the particles use it at
            // 0.5.
            tempColor.a = 0.15f;
            textCounter.color = tempColor;
        }

        if (particles)
        {
            Color temp = color;
            temp.a = 0.5f;
            particles.startColor = temp;
        }
    }

    void OnEnable()
    {
        EventManager.StartListening("RestartLevel", OnRestartLevel);
    }
    void OnDisable()
    {
        EventManager.StopListening("RestartLevel", OnRestartLevel);
    }

    void OnRestartLevel()
    {
        IsFull = false;
        IsStared = false;
        ballsCount = 0;
        // The backing field is written directly so that no negative difference is sent to
        // LevelManager on restart.
        staredBallsCount = 0;
        if (particles.isPlaying)
        {
            particles.Clear();
            particles.Stop();
        }
    }

    // Update is called once per frame
    void Update () 
	{
		if (ballsCount >= numberOfBalls) {
			// The star is checked before IsFull is set; it needs every counted ball to be starred
			// as well.
			if (staredBallsCount >= numberOfBalls)
				IsStared = true;
			IsFull = true;
		}

		int temp = numberOfBalls - ballsCount;
		// Clamps the remaining count, so 22 balls with numberOfBalls 20 shows 0, not -2.
		if (temp < 0)
            temp = 0;

		// Assigns the text only when it differs, which avoids rebuilding the mesh text every
		// frame.
		if (textCounter != null && textCounter.text != temp.ToString())
			textCounter.text = temp.ToString();

        if (spriteRenderer.color != color)
            UpdateColors(false);
    }

	void OnBecameFull()
	{
		LevelManager.BucketFull ();
		audioSound.PlayOneShot (fullBucket);
	}
	void Stared()
	{
		LevelManager.AddStaredBall (fullStaredBucketBonus);

        particles.Play();

		audioSound.PlayOneShot (fullStaredBucket);
	}

    void OnTriggerEnter2D(Collider2D c)
    {

		if (c.gameObject.CompareTag("Ball"))
        {
            Ball b = c.GetComponent<Ball>();

            if (b.GetColor() == color && IsFull == false)
            {
                // Doubling the sprite colour flashes it; Update then sees it differs from color
                // and eases it back.
                spriteRenderer.color += spriteRenderer.color;

                ballsCount++;

                if (b.Stared)
					StaredBallsCount ++;
            }

			// The hit sound plays for any ball, matching or not, unless the level is paused.
			if (!MonoBehaviourSingleton<LevelManager>.Instance.IsPaused())
            	audioSound.PlayOneShot (onBallCollider);
        }
    }
    void OnTriggerExit2D(Collider2D c)
    {
		if (c.gameObject.CompareTag ("Ball")) {

			Ball b = c.GetComponent<Ball> ();
			// Uses the same colour and not-full test as entry, so balls that leave after the
			// bucket is full do not lower the count.
			if (b.GetColor () == color && IsFull == false) {
				ballsCount--;
				if (b.Stared)
					StaredBallsCount --;

			}

		}
    }
}
