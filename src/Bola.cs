/*
 * Drives the ball: it reports table, racket, net and other contacts to ControlGame, plays a sound
 * for each kind of contact, and applies a short-lived spin force after a racket hit. A racket
 * calls directionSpinRacket, which stores the spin, stamps its start time and arms a 0.4 s timer;
 * FixedUpdate then pushes the ball until that timer or a table bounce clears the effect.
 * setControlGame must be called before any contact, since every reported contact goes through it.
 * While serving, vertical speed is clamped to ±2.8.
 */
using UnityEngine;

public class Bola : MonoBehaviour
{
    //instantiate objects
    public AudioClip[] audios;
    public GameObject shadow;

    public Vector3 directionSpin;
    public Vector3 bufferSpin;

    public GameObject racket_R;
    public GameObject racket_L;
    private Player RacketObject_R;
    private Cpu RacketObject_L;

    //private vars
    ControlGame controlGame;

    private bool isEffectOn;
    private float lastTimeCollision;
    /// <summary>
    /// Window in seconds within which a second trigger from the same racket tag is not reported
    /// again to ControlGame.
    /// </summary>
    private float toleranceTimeCollision = 0.09f;
    private string lastObjectCollision = string.Empty;
    private Vector3 currentSpin = Vector3.zero;

    //private refers
    private Transform xTransformShadow;
    private Transform xTransformBall;
    private Rigidbody xRigidbody;

    public GameObject effect_trail;
    public GameObject effect_beat;
    public GameObject effect_floor;

    private bool isScene_Glow;
    private bool isServing;
    private float timeInitSpin;

    private void Awake()
    {
        // A sleep threshold of zero keeps the rigidbody from being put to sleep when the ball
        // slows down.
        GetComponent<Rigidbody>().sleepVelocity = 0;
        xTransformShadow = shadow.transform;
        xTransformBall = gameObject.transform;
        xRigidbody = gameObject.GetComponent<Rigidbody>();
        RacketObject_R = racket_R.GetComponent("Player") as Player;
        RacketObject_L = racket_L.GetComponent("Cpu") as Cpu;
        // The floor effect and the weaker trail emission depend on whether the loaded level is
        // named Scene04.
        isScene_Glow = Application.loadedLevelName.Equals("Scene04");

        setIsServing(false);
    }

    public void init()
    {
        lastTimeCollision = 0;
        setLastObjectCollision(string.Empty);

        setDirectionSpin(Vector3.zero);
        setBufferSpin(Vector3.zero);

        xRigidbody.velocity = Vector3.zero;

        setTimeInitSpin(0);
    }

    void FixedUpdate()
    {
        if(isServing)
        {
            xRigidbody.velocity = new Vector3(xRigidbody.velocity.x, Mathf.Clamp(xRigidbody.velocity.y, -2.8f, 2.8f), xRigidbody.velocity.z);
        }

        xTransformShadow.position = xTransformBall.position;

        if (isEffectOn)
        {
            // Elapsed spin time is capped at 0.15 s, so the sideways push grows as time squared
            // and then holds: directionSpin.x of 2 gives 2 × 0.1² = 0.02 at 0.1 s and at most 2 ×
            // 0.15² = 0.045 per physics step.
            float time = Time.time - timeInitSpin;
            time = Mathf.Clamp(time, 0, 0.15f);
            Vector3 force = new Vector3((directionSpin.x * (time * time)), directionSpin.y * Time.deltaTime, 0);
            xRigidbody.AddForce(force, ForceMode.VelocityChange);
        }
    }

    public void setControlGame(ControlGame aValue)
    {
        controlGame = aValue;
    }

    public void directionSpinRacket(Vector3 aDirectionSpin)
    {
        // A zero argument keeps the previous spin direction, though bufferSpin still records the
        // zero.
        if (aDirectionSpin != Vector3.zero)
        {
            setDirectionSpin(aDirectionSpin);
        }

        setIsEffectOn(true);
        bufferSpin = aDirectionSpin;

        setTimeInitSpin(Time.time);
    }

    void OnCollisionEnter(Collision collision)
    {
        OnCollision(collision.gameObject.tag, false);
        // Table bounces also tell ControlGame which side was hit and end any running spin early.
        if (collision.gameObject.CompareTag("Table_R") || collision.gameObject.CompareTag("Table_L"))
        {
            int side = Global.side_left;
            if (collision.gameObject.CompareTag("Table_R"))
            {
                side = Global.side_right;
            }
            controlGame.collisionBalltable(side);

            isEffectOn = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Racket_R"))
        {
        }
        else if (other.gameObject.CompareTag("Racket_L"))
        {
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Racket_R") || other.gameObject.CompareTag("Racket_L"))
        {
            // Any racket contact ends the serving state, which lifts the vertical speed clamp in
            // FixedUpdate.
            setIsServing(false);//// sacou, seta false a bola
            bool validCollision = isValidCollision(other.gameObject.tag);
            if (validCollision)
            {
                OnCollision(other.gameObject.tag, true);
            }
            int side = Global.side_left;
            if (other.gameObject.CompareTag("Racket_R"))
            {
                side = Global.side_right;
            }
            // The racket script is notified on every entry, including ones isValidCollision
            // rejected; those only skip the report to ControlGame.
            if (side == Global.side_right)
            {
                RacketObject_R.collisionBall();
            }
            else
            {
                RacketObject_L.collisionBall();
            }
            if (Config.showEffectSpin)
            {
                BeatEffect();
            }
        }
    }

    private bool isValidCollision(string aTag)
    {
        // The first contact after init (time 0) and any contact from a different tag pass at once;
        // a repeat of the same tag passes only after 0.09 s, so hits at 1.00 s and 1.05 s report
        // only the first.
        if (Mathf.Approximately(lastTimeCollision, 0) || !aTag.Equals(lastObjectCollision))
        {
            return true;
        }

        return (Time.time - lastTimeCollision) >= toleranceTimeCollision;
    }

    private void setLastTimeCollision()
    {
        lastTimeCollision = Time.time;
    }

    private void setLastObjectCollision(string aTag)
    {
        lastObjectCollision = aTag;
    }

    private void setDirectionSpin(Vector3 aDirectionSpin)
    {
        directionSpin = aDirectionSpin;
    }

    private void OnCollision(string aTag, bool aIsTrigger)
    {
        // Only racket triggers update the debounce state; physical contacts from OnCollisionEnter
        // are reported every time.
        if (aIsTrigger)
        {
            setLastTimeCollision();
            setLastObjectCollision(aTag);
        }

        controlGame.Collisions(getTypeCol(aTag));

        playSounds(aTag);
        
        floorEffect(aTag);
    }
    private void playSounds(string aTag)
    {
        // audios needs at least three clips: 0 for tables, 1 for rackets, 2 for anything else.
        if (aTag.Equals("Table_R") || aTag.Equals("Table_L"))
        {
            GetComponent<AudioSource>().PlayOneShot(audios[0]);
        }
        else if (aTag.Equals("Racket_R") || aTag.Equals("Racket_L"))
        {
            GetComponent<AudioSource>().PlayOneShot(audios[1]);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(audios[2]);
        }
    }

    private void setIsEffectOn(bool aSetIsEffectOn)
    {
        if (!isEffectOn && aSetIsEffectOn)
        {
            isEffectOn = true;
        }
        // Each call while the effect is on schedules another turnOffEffect 0.4 s later.
        if (isEffectOn)
        {
            Invoke("turnOffEffect", 0.4f);
        }
    }
    public void turnONeffect()
    {
        isEffectOn = true;
    }

    private void turnOffEffect()
    {
        isEffectOn = false;

        setDirectionSpin(Vector3.zero);
        setCurrentSpin(Vector3.zero);
    }

    /// <summary>
    /// Tags outside the five known names map to tcUnknow, which is still passed to ControlGame.
    /// </summary>
    private Global.TypeCollision getTypeCol(string aTag)
    {
        if (aTag.Equals("Table_L"))
        {
            return Global.TypeCollision.tcTable_L;
        }
        else if (aTag.Equals("Table_R"))
        {
            return Global.TypeCollision.tcTable_R;
        }
        else if (aTag.Equals("Racket_R"))
        {
            return Global.TypeCollision.tcRacket_R;
        }
        else if (aTag.Equals("Racket_L"))
        {
            return Global.TypeCollision.tcRacket_L;
        }
        else if (aTag.Equals("Net"))
        {
            return Global.TypeCollision.tcNet;
        }

        return Global.TypeCollision.tcUnknow;
    }

    private void floorEffect(string aTag)
    {
        if (isScene_Glow && aTag.Equals("floor"))
        {
            MonoBehaviour.Instantiate(effect_floor, xTransformBall.position, xTransformBall.rotation);
        }
    }
    private void BeatEffect()
    {
        // A trail is spawned only when one spin component exceeds 0.4 in magnitude.
        if (Mathf.Abs(directionSpin.x) > 0.4f || Mathf.Abs(directionSpin.y) > 0.4f)
        {
            if (isScene_Glow)
            {
                // Strength halves the summed components, so x 0.6 and y 0.2 give 0.4 and 120 to
                // 160 particles here; opposite components such as 0.6 and −0.6 give 0.
                float strength = (Mathf.Abs(directionSpin.x + directionSpin.y) * 0.5f);
                
                GameObject temp = (GameObject)MonoBehaviour.Instantiate(effect_trail);
                Transform _t = temp.transform.Find("effect_ball_trail");
                _t.particleEmitter.minEmission = 300 * (strength);
                _t.particleEmitter.maxEmission = 400 * (strength);
                // Parenting at local zero makes the trail travel with the ball.
                temp.transform.parent = transform;
                temp.transform.localPosition = Vector3.zero;
            }
            else
            {
                float strength = (Mathf.Abs(directionSpin.x + directionSpin.y) * 0.5f);
                
                GameObject temp = (GameObject)MonoBehaviour.Instantiate(effect_trail);
                Transform _t = temp.transform.Find("effect_ball_trail");
                // Outside the glow scene emission is fixed at 1500 × strength, so 0.4 gives 600.
                _t.particleEmitter.minEmission = 1500 * (strength);
                _t.particleEmitter.maxEmission = _t.particleEmitter.minEmission;
                temp.transform.parent = transform;
                temp.transform.localPosition = Vector3.zero;
            }
        }
    }

    public void setIsServing(bool aValue)
    {
        isServing = aValue;
    }

    public Vector3 getBufferSpin()
    {
        return bufferSpin;
    }

    private void setBufferSpin(Vector3 aValue)
    {
        bufferSpin = aValue;
    }

    private void setCurrentSpin(Vector3 aValue)
    {
        currentSpin = aValue;
    }

    private void setTimeInitSpin(float aValue)
    {
        timeInitSpin = aValue;
    }
    private void incSpin()
    {
        setCurrentSpin(Vector3.Lerp(currentSpin, directionSpin, Time.deltaTime));
    }
}
