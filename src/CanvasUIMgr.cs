using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manager of the stage canvas (the CanvasUI prefab each stage instantiates), kept across scenes.
/// </summary>
public class CanvasUIMgr : SystemMonoBehaviour<CanvasUIMgr>
{
    public enum WallType { S1, RED, SCENE_3, Niku, S5 }

    /// <summary>
    /// Scene1's hint steps, in the order Scene1Mgr first reaches them.
    /// </summary>
    public enum HintOrder
    {
        HAND_BALANCE_3,
        SNORKEL_2,
        AIR_PUMP_3,
        GRAVE_FINGER_4,
        WALNUT_3,
        MEMO_1,
        MEMO_2,
        RABIT_JUMP_5,
    }

    public WallType wallNo;

    /// <summary>
    /// The canvas clone of the current stage.
    /// </summary>
    public GameObject CanvasUI;

    public string sceneName;

    /// <summary>
    /// One flag per hint step of the stage, set once the player has reached that step.
    /// </summary>
    public bool[] bHintArr;

    public override void Initialize()
    {
        CanvasUI = GameObject.Find("CanvasUI(Clone)");
        sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        bHintArr = new bool[16];
    }

    public void DisplayWall()
    {
        Image wall = CanvasUI.transform.FindChild("Wall").GetComponent<Image>();
        wall.sprite = Resources.Load<Sprite>("Textures/Common/Wall_" + wallNo);
    }

    /// <summary>
    /// The doll jumps out of the pot; the scene wires the end of its tween to the stage's
    /// TsuboOnFinish.
    /// </summary>
    public void TsubomaruJumpUp(GameObject doll)
    {
        doll.SetActive(true);
        doll.GetComponent<uTools.TweenPosition>().PlayForward();
    }

    /// <summary>
    /// Empties every item image of the canvas so that no picked-up item shows once the stage is
    /// left.
    /// </summary>
    public void DestroyDropItemImageAll()
    {
        DestroyDropItemImages(CanvasUI.transform);
    }

    /// <summary>
    /// The stage clear moves ItemPanelsTop elsewhere in the canvas, so the panels are looked for
    /// at any depth.
    /// </summary>
    void DestroyDropItemImages(Transform parent)
    {
        foreach (Transform child in parent)
        {
            if (child.name == "ItemPanels" || child.name == "ItemPanelsTop")
            {
                foreach (Transform frame in child)
                {
                    Image img = frame.FindChild("imgItem").GetComponent<Image>();
                    img.sprite = null;
                    img.enabled = false;
                }
            }
            else
            {
                DestroyDropItemImages(child);
            }
        }
    }
}
