/*
 * Plays a one-time ant walk-off. On the first frame that control isn't blocked, it records the
 * pass in a flag chosen by scene name. It then walks to Exit and destroys itself on arrival. A
 * later visit finds the flag set, and Start removes the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BehaviourAntSighting : MonoBehaviour
{
    public Transform Exit;

    private Walker walker;

    public bool HasPassedHere
    {
        get
        {
            // The obelisk flag counts in every scene, so once it is set the ant is removed from
            // Road West B as well.
            if(Flags.AntWalkedToObelisks)
                return true;

            else if(SceneManager.GetActiveScene().name == "Road West B")
                return Flags.AntWalkedToPlains;

            return false;
        }

        set
        {
            if(SceneManager.GetActiveScene().name == "Desert Road" || SceneManager.GetActiveScene().name == "Plains South")
                Flags.AntWalkedToObelisks = value;

            else if(SceneManager.GetActiveScene().name == "Road West B")
                Flags.AntWalkedToPlains = value;
        }
    }

    private void Awake()
    {
        walker = gameObject.GetComponent<Walker>();
    }

    private void Start()
    {
        //If it's already happened or this is the end of a chain, destroy yourself and move on
        if(HasPassedHere)
        {
            Destroy(gameObject);
            return;
        }
    }

    void Update()
    {
        if((Director.BlockControl))
        {
            Destroy(gameObject);
            return;
        }

        if(!HasPassedHere)
        {
            // The flag is set before the walk starts, so later frames skip this branch and WalkTo
            // is issued only once.
            HasPassedHere = true;
            walker.WalkTo(Exit.position.x, Exit.position.y, Directions.None, () =>
            {
                Destroy(gameObject);
            });
        }
    }
}
