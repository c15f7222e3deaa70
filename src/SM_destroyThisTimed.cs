/*
 * Destroys its game object destroyTime seconds after Start, with a default of 5 seconds.
 */
using UnityEngine;

public class SM_destroyThisTimed : MonoBehaviour
{
    public float destroyTime; 

    public SM_destroyThisTimed()
    {
        this.destroyTime = 5f;
    }

    public virtual void Start()
    {
        Destroy(this.gameObject, this.destroyTime);
    }

    public virtual void Update()
    {
    }
}
