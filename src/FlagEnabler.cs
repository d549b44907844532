/*
 * Keeps the target, or this object when none is set, active exactly while every FlagsMustBeOn is
 * set and no FlagsMustBeOff is. With both lists empty, the target stays active.
 */
using System;
using System.Linq;
using UnityEngine;

public class FlagEnabler : MonoBehaviour
{
    public GameObject target;
    
    public string[] FlagsMustBeOn;
    public string[] FlagsMustBeOff;

    void Awake()
    {
        if (this.target == null)
        {
            this.target = this.gameObject;
        }

        this.SetEnabled();
    }

    void Update()
    {
        this.SetEnabled();
    }

    public void SetEnabled()
    {
        if (this.target == null)
        {
            this.target = this.gameObject;
        }

        this.target.SetActive(
            this.FlagsMustBeOn.All(f => Flags.Get(f))
            &&
            !this.FlagsMustBeOff.Any(f => Flags.Get(f))
        );
    }
}
