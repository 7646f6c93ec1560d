/*
 * Logs every 3D collision and, while a 2D contact with a collider named "Drop3_Mask" persists,
 * starts a rotation tween on the touching object. The tween begins at the collider's current
 * rotation, and its target keeps the same Y and Z angles.
 */
using UnityEngine;

public class ColliderMgr : SceneMgr 
{
#region Unity Function
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
#endregion

    void OnCollisionEnter(Collision collision)
    {
        Debug.Log(collision.collider);
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        Debug.Log(collision.collider);
        if (collision.collider.name == "Drop3_Mask")
        {
            Vector3 startRot = collision.collider.transform.rotation.eulerAngles;

            uTools.TweenRotation tween = collision.gameObject.GetComponent<uTools.TweenRotation>();
            // The tween's target X is left as it is, so only the X angle changes during the tween.
            tween.from = startRot;
            tween.to.y = startRot.y;
            tween.to.z = startRot.z;
            tween.enabled = true;
        }
    }
}
