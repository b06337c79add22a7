/*
 * Animates a running figure by swinging arm and leg objects on sine waves while moving it along
 * local -Z. Update has three states. When dead, the rigidbody is made kinematic and nothing else
 * happens. When dying, limbs and body lerp over deathPeriod from the pose captured in Die toward
 * fixed angles, while the figure keeps moving at the last speed. When running, the figure animates
 * and is steered toward TrafficNetwork points by Guidance. Reset clears the death state, zeroes
 * the limb rotations and marks the Destroyable component alive. OnCollisionEnter turns the figure
 * 30 degrees when it hits objects whose names contain certain substrings.
 */
using UnityEngine;

[System.Serializable]
public class HumanRun : MonoBehaviour {
	
	public GameObject lhand;
	public GameObject rhand;
	public GameObject lleg;
	public GameObject rleg;
	public bool dying;
	public bool dead;
	public float runTimer;
	public float runPeriod = 0.6f;
	public float handAmpl = 60;
	public float handNeutral = 30;
	public float legAmpl = 45;
	public float legNeutral = -30;
	public float rollAmpl = 2;
	public float pitchAmpl = 2;
	public float v; //actual speed
	float Step = 2.5f;
	public float deathTimer;
	public float deathPeriod = 1;
	Vector3 lh0;
	Vector3 rh0;
	Vector3 ll0;
	Vector3 rl0;
	Vector3 bd0;

	//NPC Guidance
	public TrafficNetwork TrafNet;
	public float GivenDir;
	public int GivenPointId;
	public Vector3 relpos;

	// Use this for initialization
    public virtual void Start()
    {

		// v is fixed from the default Step before Step is randomised by plus or minus 10%.
		// runPeriod is then recomputed, so every figure keeps the same base speed while stride
		// length and cadence vary. With the defaults, v is 2.5/0.6, about 4.17, and a Step of 2.75
		// gives a runPeriod of 0.66.
		v = Step/runPeriod;
		Step = Random.Range(Step*0.9f, Step*1.1f); //step variablility
		runPeriod = Step/v;

		GivenDir = 0;
		GivenPointId = 0;
	}
	
    /// <summary>
    /// Sets a sprawled starting pose, lifts the figure 0.7 units, makes the rigidbody non-kinematic
    /// and enables every collider. The resulting angles are then stored as the starting values for
    /// the lerps in Update. That capture has to come after the pose is set.
    /// </summary>
    public virtual void Die() { //death initiate

		dying = true;
        Vector3 lle = lleg.transform.localEulerAngles;
        lle.x = 280;
        lleg.transform.localEulerAngles = lle;
        Vector3 rle = rleg.transform.localEulerAngles;
        rle.x = 280;
        rleg.transform.localEulerAngles = rle;
        Vector3 lhe = lhand.transform.localEulerAngles;
        lhe.x = 180;
        lhand.transform.localEulerAngles = lhe;
        Vector3 rhe = rhand.transform.localEulerAngles;
        rhe.x = 180;
        rhand.transform.localEulerAngles = rhe;

        transform.Translate(0, 0.7f, 0);
        GetComponent<Rigidbody>().isKinematic = false;

        foreach (Collider c in GetComponents<Collider>())
            c.enabled = true;
        lh0 = lhand.transform.localEulerAngles;
		rh0 = rhand.transform.localEulerAngles;
		ll0 = lleg.transform.localEulerAngles;
		rl0 = rleg.transform.localEulerAngles;
		bd0 = transform.localEulerAngles;

	}

    /// <summary>
    /// Unity also calls a method with this name in the editor when the component is reset. It needs
    /// a Destroyable component on the same object. Body rotation and runTimer are not restored.
    /// </summary>
    public virtual void Reset() {

		dying = false;
		dead = false;
		deathTimer = 0;
		
		Quaternion lhr = lhand.transform.localRotation;
		lhr.eulerAngles = Vector3.zero;
		lhand.transform.localRotation = lhr;
		Quaternion rhr = rhand.transform.localRotation;
		rhr.eulerAngles = Vector3.zero;
		rhand.transform.localRotation = rhr;
		Quaternion llr = lleg.transform.localRotation;
		llr.eulerAngles = Vector3.zero;
		lleg.transform.localRotation = llr;
		Quaternion rlr = rleg.transform.localRotation;
		rlr.eulerAngles = Vector3.zero;
		rleg.transform.localRotation = rlr;
		
		GetComponent<Rigidbody>().isKinematic = false;

        foreach (Collider c in GetComponents<Collider>())
            c.enabled = true;

        (GetComponent(typeof(Destroyable)) as Destroyable).Dead = false;
	}

    public virtual void Guidance() {

		if (TrafNet == null) return;
		
		// When TrafNet reports the current point reached, called with 5 as its last argument, a
		// next point is chosen by GetNextPointRandom.
		if (TrafNet.CheckIfPointReached (transform.position, GivenPointId, 5)) GivenPointId = TrafNet.GetNextPointRandom(GivenPointId);
		
		Vector3 target = TrafNet.AbsPoints[GivenPointId];
		relpos = target - transform.position;
		// 180 is added because the figure runs along its local -Z (v is negative below). Turning
		// its back to the target therefore moves it toward the target.
		GivenDir = 180+ Mathf.Atan2(relpos.x, relpos.z)*57.3f;
		
		// At dt 0.02 the weight 1/(1+2·dt) is about 0.96, so roughly 4% of the turn happens each
		// frame.
		float newdir = Mathf.LerpAngle(GivenDir, transform.eulerAngles.y, 1/(1+2f*Time.deltaTime));
		Vector3 guideeuler = transform.eulerAngles;
		guideeuler.y = newdir;
		transform.eulerAngles = guideeuler;
		
		}
		
    public virtual void Update() {
		
		if (dead) {GetComponent<Rigidbody>().isKinematic = true; return;}

        if (dying)
        {
            deathTimer += Time.deltaTime;

            // On the last frame ds can slightly exceed 1. Mathf.LerpAngle clamps t to [0, 1], so
            // the pose stops at its end angles.
            if (deathTimer >= deathPeriod) {dying = false; dead = true;}

            float ds = deathTimer/deathPeriod;

            Vector3 lhe = lhand.transform.localEulerAngles;
            lhe.x = Mathf.LerpAngle(lh0.x, 22, ds);
            lhand.transform.localEulerAngles = lhe;
            lhe = lhand.transform.localEulerAngles;
            lhe.y = 0;
            lhand.transform.localEulerAngles = lhe;
            lhe = lhand.transform.localEulerAngles;
            lhe.z = 0;
            lhand.transform.localEulerAngles = lhe;


            Vector3 rhe = rhand.transform.localEulerAngles;
            rhe.x = Mathf.LerpAngle(rh0.x, 78.5f, ds);
            rhand.transform.localEulerAngles = rhe;
            rhe = rhand.transform.localEulerAngles;
            rhe.y = Mathf.LerpAngle(rh0.y, 30.5f, ds);
            rhand.transform.localEulerAngles = rhe;
            rhe = rhand.transform.localEulerAngles;
            rhe.z = Mathf.LerpAngle(rh0.z, 308, ds);
            rhand.transform.localEulerAngles = rhe;

            Vector3 lle = lleg.transform.localEulerAngles;
            lle.x = Mathf.LerpAngle(ll0.x, 336, ds);
            lleg.transform.localEulerAngles = lle;
            lle = lleg.transform.localEulerAngles;
            lle.y = Mathf.LerpAngle(ll0.y, 302, ds);
            lleg.transform.localEulerAngles = lle;
            lle = lleg.transform.localEulerAngles;
            lle.z = Mathf.LerpAngle(ll0.z, 6, ds);
            lleg.transform.localEulerAngles = lle;

            Vector3 rle = rleg.transform.localEulerAngles;
            rle.x = Mathf.LerpAngle(rl0.x, 336, ds);
            rleg.transform.localEulerAngles = rle;
            rle = rleg.transform.localEulerAngles;
            rle.y = Mathf.LerpAngle(rl0.y, 58, ds);
            rleg.transform.localEulerAngles = rle;
            rle = rleg.transform.localEulerAngles;
            rle.z = Mathf.LerpAngle(rl0.z, 354, ds);
            rleg.transform.localEulerAngles = rle;

            float bodyx = Mathf.LerpAngle(bd0.x, -70, deathTimer / deathPeriod);
            Vector3 bde = transform.localEulerAngles;
            bde.x = bodyx;
            transform.localEulerAngles = bde;
            bde = transform.localEulerAngles;
            bde.z = 0;
            transform.localEulerAngles = bde;

            // v still holds the value from the last running frame, so the figure keeps sliding as
            // it falls.
            transform.Translate(0, 0, v*Time.deltaTime);
        }
		else{
		
		runTimer+= Time.deltaTime;
		// Subtracting the period, rather than zeroing the timer, keeps the phase continuous across
		// cycles.
		if (runTimer>runPeriod) runTimer-=runPeriod; //normalise to a RunCycle		
		
		// The left hand swings at full amplitude and the right hand at 30%. The legs swing in
		// opposite phase around legNeutral, so with the defaults the left leg ranges from -75 to
		// 15 degrees.
		float lhx = handNeutral+handAmpl*Mathf.Sin(runTimer*2*Mathf.PI/runPeriod);
		Quaternion lhr = lhand.transform.localRotation;
		Vector3 lhre = lhr.eulerAngles;
		lhre.x = lhx;
		lhr.eulerAngles = lhre;
		lhand.transform.localRotation = lhr;

		float rhx = handNeutral-handAmpl*0.3f*Mathf.Sin(runTimer*2*Mathf.PI/runPeriod);
		Quaternion rhr = rhand.transform.localRotation;
		Vector3 rhre = rhr.eulerAngles;
		rhre.x = rhx;
		rhr.eulerAngles = rhre;
		rhand.transform.localRotation = rhr;

		float llx = legNeutral-legAmpl*Mathf.Sin(runTimer*2*Mathf.PI/runPeriod);
		Quaternion llr = lleg.transform.localRotation;
		Vector3 llre = llr.eulerAngles;
		llre.x = llx;
		llr.eulerAngles = llre;
		lleg.transform.localRotation = llr;

		float rlx = legNeutral+legAmpl*Mathf.Sin(runTimer*2*Mathf.PI/runPeriod);
		Quaternion rlr = rleg.transform.localRotation;
		Vector3 rlre = rlr.eulerAngles;
		rlre.x = rlx;
		rlr.eulerAngles = rlre;
		rleg.transform.localRotation = rlr;

		// Pitch runs at twice the stride frequency, giving one bob per step. The roll below runs
		// at the stride frequency.
		float pitch = pitchAmpl*Mathf.Sin(runTimer*4*Mathf.PI/runPeriod);
		Quaternion pitchrot = transform.localRotation;
		Vector3 pitcheuler = pitchrot.eulerAngles;
		pitcheuler.x = pitch;
		pitchrot.eulerAngles = pitcheuler;
		transform.localRotation = pitchrot;

		float roll = rollAmpl*Mathf.Sin(runTimer*2*Mathf.PI/runPeriod);
		Quaternion rollrot = transform.localRotation;
		Vector3 rolleuler = rollrot.eulerAngles;
		rolleuler.z = roll;
		rollrot.eulerAngles = rolleuler;
		transform.localRotation = rollrot;

		// Speed varies by plus or minus 30% twice per cycle. With Step 2.5 and runPeriod 0.6 its
		// magnitude ranges from about 2.92 to 5.42. The negative sign sets the direction along
		// local -Z.
		v = -(1+0.3f*Mathf.Sin(runTimer*4*Mathf.PI/runPeriod))*Step/runPeriod;
		transform.Translate(0,0,v*Time.deltaTime);
		Guidance();
		}
		}

    public virtual void OnCollisionEnter(Collision col){

		// Names are matched by case-sensitive substring. Each new contact lowers the yaw by 30
		// degrees.
		if (col.gameObject.name.Contains("ruck") || col.gameObject.name.Contains("Camp") || col.gameObject.name.Contains("remains")){
			float newy = transform.localRotation.eulerAngles.y - 30;
			Quaternion collrot = transform.localRotation;
			Vector3 colleuler = collrot.eulerAngles;
			colleuler.y = newy;
			collrot.eulerAngles = colleuler;
			transform.localRotation = collrot;
		}
	}
}
