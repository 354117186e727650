/*
 * Base for components on a Status GameObject: holds the owning Status and an Init hook.
 */
using UnityEngine;

public class StatusComponent : MonoBehaviour 
{
    public Status status;
    
    public virtual void Init ()
    {
        
    }
}
