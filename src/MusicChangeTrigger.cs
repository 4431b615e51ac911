/*
 * On the player entering, passes Music and 0.2 to the main camera's ChangeMusic.
 */
using UnityEngine;


public class MusicChangeTrigger : CenterPointTrigger{


    public AudioClip Music;

    public override void Enter()
    {
        Camera.main.GetComponent<CameraBase>().ChangeMusic(Music, 0.2f);
    }
    
}
