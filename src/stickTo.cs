/*
 * Each frame copies the world position of r onto this object. While disabled, it restores the
 * local position recorded in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class stickTo : MonoBehaviour
{
    public virtual void Start()
    {
        resetPosition = transform.localPosition;
    }

    public virtual void Update()
    {
        if (disabled)
        {
            transform.localPosition = resetPosition;
            return;
        }
        transform.position = r.position;
    }

    public virtual void Main()
    {
    }

    public Transform r;
    public bool disabled;
    private Vector3 resetPosition;
}
