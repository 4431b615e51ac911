/*
 * Starts its dialogue tree in one of two ways. With OnStart set, it starts after Delay seconds and
 * also spawns NextDialogue if one is given. With OnStart clear, it starts when something enters
 * its trigger. Either way it destroys itself after starting the dialogue.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour {

    public DialogueTree Tree = null;
    public bool OnStart = true;
    public float Delay = 0.5f;
    public bool StartMonster = false;

    public Transform NextDialogue = null;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        if (OnStart)
        {
            if (Delay > 0)
            {
                Delay -= Time.deltaTime;
            }
            else
            {
                DialogueHandler.Instance.StartDialogue(Tree);
                if (NextDialogue != null)
                { 
                    Instantiate(NextDialogue);
                }

                Destroy(gameObject);
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // Any collider entering counts here; no tag is checked.
        if(!OnStart)
        {
            DialogueHandler.Instance.StartDialogue(Tree);
            Destroy(gameObject);
        }
    }
}
