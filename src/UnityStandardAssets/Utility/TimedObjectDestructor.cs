using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Destroys its own GameObject a fixed time after Awake.
    /// </summary>
    public class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField]
        private bool m_DetachChildren; // if set to true, detaches children from the object when destroying it (e.g. if there are particles attached to the object and they need to be left behind)
        [SerializeField]
        private float m_TimeOut = 1.0f; // the time after which to destroy the object - when the script first runs (when the game begins) the timer is set to whatever is in here.


        private void Awake()
        {
            // The method is found by its name string, so renaming DestroyNow stops the destruction
            // without any error.
            Invoke("DestroyNow", m_TimeOut); // begine destruction of this object after the set delay in inspector.
        }


        private void DestroyNow()
        {
            if (m_DetachChildren)
            {
                // Detached children move to the scene root and live on after the parent is gone.
                transform.DetachChildren(); // detach child objects(like a smoke trail) 
            }
            DestroyObject(gameObject); // destroy this object
        }
    }
}
