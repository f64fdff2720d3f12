/*
 * Performs one configurable action when Action is called: destroying itself or Target, toggling
 * Target, cloning Target, or sending Target a message. NSLifeTime and NSprite call it when a
 * lifetime ends.
 */
using UnityEngine;

public class NSAction : MonoBehaviour {

	public NSActionType ActionType;
	public GameObject Target;
    public string Message;

    public void Action()
    {
        switch(ActionType)
        {
            case NSActionType.atNone:
                break;
            case NSActionType.atSelfDestroy:
                Destroy(gameObject);
                break;
            case NSActionType.atDestroyTarget:
                if (Target != null)
                {
                    Destroy(Target);
                }
                break;
            case NSActionType.atActiveTarget:
                if (Target != null)
                {
                    Target.SetActive(true);
                }
                break;
            case NSActionType.atDisactiveTarget:
                if (Target != null)
                {
                    Target.SetActive(false);
                }
                break;
            // Spawns a copy of Target as a sibling of this object, placed at this object's world
            // position.
            case NSActionType.atObjectCreate:
                if (Target != null)
                {
                    GameObject ob = GameObject.Instantiate(Target);
                    ob.transform.parent = transform.parent;
                    ob.transform.position = transform.position;
                }
                break;
            case NSActionType.atMessageSend:
                if (Target != null)
                {
                    // DontRequireReceiver stops Unity from raising an error when no component on
                    // Target has a method named Message.
                    Target.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
                }
                break;
        }
    }
	
}
