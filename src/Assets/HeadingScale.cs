/*
 * Drives a horizontal heading scale each frame. It scrolls the scale texture by the player's yaw
 * and places a sight mark from the yaw difference between the player and the main camera. It also
 * places a target mark from GivenRelativeCourse, which is a public field never written here. Start
 * caches the object named "Player", this object's RawImage and the main camera transform, so
 * Update depends on all three existing. When either mark's value runs past its range, the mark is
 * pinned at the scale edge and turned sideways.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HeadingScale : MonoBehaviour {

	GameObject Player;
	RawImage Scale;
	public RawImage SightMark;
	public RawImage TargetMark;
	Transform Sight;
	public float GivenRelativeCourse;

	// Use this for initialization
	public virtual void Start () {
	
		Player = GameObject.Find("Player");
		Scale = GetComponent(typeof(RawImage)) as RawImage;
		Sight = Camera.main.gameObject.transform;

	}
	
	// Update is called once per frame
	public virtual void Update () {

		float yangle;

		// Yaw becomes a texture offset at 45/28350 per degree. Yaw 0 gives about 0.071, and a full
		// turn of 360 degrees moves the offset by 16200/28350, about 0.571.
		float x = (Player.transform.rotation.eulerAngles.y+45)*45/28350;// привести к размеру шкалы

        Rect tempuvrect = Scale.uvRect;
        tempuvrect.x = x;//смещение в текстуре
        Scale.uvRect = tempuvrect;

		// The two lines below wrap this yaw difference into [-180, 180]. For example, 350 minus 10
		// is 340, which becomes -20.
		yangle= Player.transform.rotation.eulerAngles.y - Sight.rotation.eulerAngles.y;
		if (yangle< -180) yangle+= 360;
		if (yangle> 180) yangle-= 360;

		// Half a scale unit per degree from a centre of 45. For example, yangle 20 gives x 35 and
		// yangle 160 gives x -35.
		float xm=45 - yangle/2;//привести к размеру шкалы

        Vector3 tempsightmark = SightMark.transform.localPosition;
        tempsightmark.x = xm;//смещение по шкале
        SightMark.transform.localPosition = tempsightmark;

		// The z rotation is cleared every frame, so the sideways turn applied below lasts only
		// while the mark is clamped.
		float zsm=0;
		Quaternion tempsightmarkrotation = SightMark.transform.localRotation;
		Vector3 eulertsm = tempsightmarkrotation.eulerAngles;	
            eulertsm.z = zsm;
		tempsightmarkrotation.eulerAngles= eulertsm;
		SightMark.transform.localRotation= tempsightmarkrotation;
		// At or beyond the right edge, the mark is held at 34.8 and rotated 90 degrees about z.
		if (SightMark.transform.localPosition.x >= 34.8f)
		{
			float newx= 34.8f;
            Vector3 temp = SightMark.transform.localPosition;
            temp.x = newx;
            SightMark.transform.localPosition = temp;	
	
			float newz=90;
		    Quaternion temprotation = SightMark.transform.localRotation;
		    Vector3 euler = temprotation.eulerAngles;	
            euler.z = newz;
		    temprotation.eulerAngles= euler;
		    SightMark.transform.localRotation= temprotation;
		}
		// This is the mirror of the case above: the mark is held at -34.8 and rotated -90 degrees.
		if (SightMark.transform.localPosition.x <= -34.8f)
		{
			float newx= -34.8f;
            Vector3 temp = SightMark.transform.localPosition;
            temp.x = newx;
            SightMark.transform.localPosition = temp;	
	
			float newz=-90;
		    Quaternion temprotation = SightMark.transform.localRotation;
		    Vector3 euler = temprotation.eulerAngles;	
            euler.z = newz;
		    temprotation.eulerAngles= euler;
		    SightMark.transform.localRotation= temprotation;
		}

		// Inside plus or minus 90 the target mark sits at half the course. Past that it is pinned
		// at plus or minus 45 and turned. Because 90/2 is 45, the pinned position meets the
		// in-range end without a jump.
		if (GivenRelativeCourse > 90) {
			int newx= 45;
            Vector3 temp = TargetMark.transform.localPosition;
            temp.x = newx;
            TargetMark.transform.localPosition = temp;	

			int newz=-90;
		    Quaternion temprotation = TargetMark.transform.localRotation;
		    Vector3 euler = temprotation.eulerAngles;	
            euler.z = newz;
		    temprotation.eulerAngles= euler;
		    TargetMark.transform.localRotation= temprotation;
		}
		else if (GivenRelativeCourse <- 90) {
			int newx= -45;
            Vector3 temp = TargetMark.transform.localPosition;
            temp.x = newx;
            TargetMark.transform.localPosition = temp;	

			int newz=90;
		    Quaternion temprotation = TargetMark.transform.localRotation;
		    Vector3 euler = temprotation.eulerAngles;	
            euler.z = newz;
		    temprotation.eulerAngles= euler;
		    TargetMark.transform.localRotation= temprotation;
		}
        else {
			float newx= GivenRelativeCourse/2;
            Vector3 temp = TargetMark.transform.localPosition;
            temp.x = newx;
            TargetMark.transform.localPosition = temp;	

			int newz=0;
		    Quaternion temprotation = TargetMark.transform.localRotation;
		    Vector3 euler = temprotation.eulerAngles;	
            euler.z = newz;
		    temprotation.eulerAngles= euler;
		    TargetMark.transform.localRotation= temprotation;
        }
	}
}
