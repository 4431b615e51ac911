/*
 * Sets a bridge's starting pose from two global flags when the scene starts. The raised flag wins
 * if both are set, and with neither set no animation is played.
 */
using UnityEngine;

public class FlagBridge : MonoBehaviour
{
    public GlobalFlag LoweredFlag;
    public GlobalFlag RaisedFlag;

    public string LoweredAnimation;
    public string RaisedAnimation;

    public bool OpenWhenNear;

    public Transform CollisionObject;
    // Use this for initialization
    public void Start()
    {
        if (GameManager.GetGlobalFlag(RaisedFlag) == true)
        {
            gameObject.GetComponentInChildren<Animator>().Play(RaisedAnimation);
        }
        else if (GameManager.GetGlobalFlag(LoweredFlag) == true)
        {
            gameObject.GetComponentInChildren<Animator>().Play(LoweredAnimation);
        }
    }
}
