/*
 * Each frame, enables the PolyNav obstacle on this object only for the characters ticked. It also
 * requires every FlagsMustBeOn to be set and no FlagsMustBeOff to be set; a null list counts as
 * met.
 */
using System;
using System.Linq;
using UnityEngine;

public class CompanionObstacle : MonoBehaviour {

    public bool obstacleForDropsy;
    public bool obstacleForEughh;
    public bool obstacleForMousy;
    public bool obstacleForBirdie;
    public string[] FlagsMustBeOn;
    public string[] FlagsMustBeOff;

    PolyNav.PolyNavObstacle obstacle;

	void Awake()
    {
        // Update uses this without a null check, so the object needs a PolyNavObstacle component.
        this.obstacle = this.gameObject.GetComponent<PolyNav.PolyNavObstacle>();
	}
	
	void Update()
    {
        this.obstacle.enabled =
            ((Player.Current == Player.Dropsy && this.obstacleForDropsy) ||
            (Player.Current == Player.Eughh && this.obstacleForEughh) ||
            (Player.Current == Player.Mousy && this.obstacleForMousy) ||
            (Player.Current == Player.Birdy && this.obstacleForBirdie))
            &&
            (this.FlagsMustBeOn == null || (!this.FlagsMustBeOn.Any(f => !Flags.Get(f))))
            &&
            (this.FlagsMustBeOff == null || (!this.FlagsMustBeOff.Any(f => Flags.Get(f))));
	}
}
