/*
 * Passes each trigger entry on this object to the game manager's framework, along with this
 * GameObject; every other collision and trigger callback is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class collisionDetection : MonoBehaviour 
{

    public collisionDetection()
    {
    }

    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        gameManager.Get().gFramework.OnTrigger(hit, this.gameObject);
    }

    public virtual void OnTriggerExit(Collider hit)
    {
    }

    public virtual void OnTriggerStay(Collider hit)
    {
    }

    public virtual void OnCollisionEnter(Collision hit)
    {
    }
    public virtual void OnCollisionExit(Collision hit)
    {
    }
    public virtual void OnCollisionStay(Collision hit)
    {
    }

    public virtual void Main()
    {
    }
}
