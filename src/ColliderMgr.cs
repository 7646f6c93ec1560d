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
            Quaternion rot = collision.collider.transform.rotation;
            Vector3 startRot2 = rot.eulerAngles;

            uTools.TweenRotation tween = collision.gameObject.GetComponent<uTools.TweenRotation>();
            // Set on every contact frame: the tween starts at the mask's rotation and ends on its
            // y and z, so only x turns.
            tween.from = startRot2;
            tween.to.y = startRot2.y;
            tween.to.z = startRot2.z;
            tween.enabled = true;
        }
    }
}
